// Stand-in for Android.OS (Mono.Android): bundles, the platform version and the app's process.
namespace Android.OS
{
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
