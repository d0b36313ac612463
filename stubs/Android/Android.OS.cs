// Stand-in for Android.OS (Mono.Android): bundles, the platform version, the app's process and its one UI thread (the main looper).
namespace Android.OS
{
    // The UI thread: one thread runs the posted actions in order, with a
    // SynchronizationContext on it, so await continuations of UI code come back to it.
    public sealed class Looper : Java.Lang.Object
    {
        private readonly Queue<Action> kolejka = new();
        private readonly Thread watek;

        private Looper()
        {
            watek = new Thread(Petla) { IsBackground = true, Name = "main" };
            watek.Start();
        }

        public static Looper MainLooper { get; } = new();

        internal bool NaWatku => Thread.CurrentThread == watek;

        internal void Wyslij(Action akcja)
        {
            lock (kolejka)
            {
                kolejka.Enqueue(akcja);
                Monitor.Pulse(kolejka);
            }
        }

        // Whether an action waits (the host waits until none does before it answers).
        internal bool MaGotowe
        {
            get { lock (kolejka) return kolejka.Count > 0; }
        }

        // An exception from an action ends the process, as an uncaught one on Android's main thread.
        private void Petla()
        {
            SynchronizationContext.SetSynchronizationContext(new KontekstUi(this));
            while (true)
            {
                Action akcja;
                lock (kolejka)
                {
                    while (kolejka.Count == 0) Monitor.Wait(kolejka);
                    akcja = kolejka.Dequeue();
                }
                akcja();
            }
        }

        private sealed class KontekstUi : SynchronizationContext
        {
            private readonly Looper looper;
            public KontekstUi(Looper looper) { this.looper = looper; }
            public override void Post(SendOrPostCallback d, object state) => looper.Wyslij(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (looper.NaWatku) { d(state); return; }
                using var gotowe = new ManualResetEventSlim();
                looper.Wyslij(() => { d(state); gotowe.Set(); });
                gotowe.Wait();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public sealed class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> wartosci = new();

        public void PutInt(string key, int value) => wartosci[key] = value;
        public void PutString(string key, string value) => wartosci[key] = value;
        public void PutStringArrayList(string key, IList<string> value) => wartosci[key] = value == null ? null : new List<string>(value);

        // A missing key or one of another type gives the default, as Android.
        public int GetInt(string key) => wartosci.TryGetValue(key, out var v) && v is int i ? i : 0;
        public string GetString(string key) => wartosci.TryGetValue(key, out var v) ? v as string : null;
        public IList<string> GetStringArrayList(string key) => wartosci.TryGetValue(key, out var v) ? v as IList<string> : null;
    }

    public enum BuildVersionCodes { UpsideDownCake = 34 }

    public class Build : Java.Lang.Object
    {
        public class VERSION : Java.Lang.Object
        {
            // The stand-in plays the manifest's target, Android 14.
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
        }
    }

    public class Process : Java.Lang.Object
    {
        public static int MyPid() => System.Environment.ProcessId;

        // As Android, an app can end only its own process.
        public static void KillProcess(int pid)
        {
            if (pid == MyPid()) System.Environment.Exit(0);
        }
    }
}
