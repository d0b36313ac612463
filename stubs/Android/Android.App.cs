// Stand-in for Android.App (Mono.Android): activities, the application context, dialogs and intents for results.
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public enum Result { Canceled = 0, Ok = -1 }

    [Flags]
    public enum PendingIntentFlags { Immutable = 67108864 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent() { }
        /// <summary>
        /// Every argument is ignored and the returned object is empty. Android would build an
        /// intent that sends the given broadcast when it fires.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }

    public class Application : ContextWrapper
    {
        private static Application kontekst;
        private static string katalogDanych;
        private static XElement manifest;

        // The stand-in's data folder (shared_prefs/, files/): KDS_ANDROID_DATA, else ./data; the host or a test may point it elsewhere.
        public static string KatalogDanych
        {
            get => katalogDanych ??= Path.GetFullPath(string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("KDS_ANDROID_DATA"))
                ? Path.Combine(Directory.GetCurrentDirectory(), "data") : System.Environment.GetEnvironmentVariable("KDS_ANDROID_DATA"));
            set => katalogDanych = value == null ? null : Path.GetFullPath(value);
        }

        public static Context Context => kontekst ??= new Application();

        // AndroidManifest.xml beside the app (package, versionCode); without it the entry assembly names the package.
        internal static string Manifest(string atrybut)
        {
            var plik = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
            manifest ??= File.Exists(plik) ? XElement.Load(plik) : new XElement("manifest");
            return (string)manifest.Attribute(atrybut) ?? (string)manifest.Attribute(XNamespace.Get("http://schemas.android.com/apk/res/android") + atrybut);
        }
    }

    // Activities live in one task, a stack on the UI thread: a start is posted and covers the top one; Finish is
    // posted and hands the result to the caller; when the last one finishes, the app ends (the host's KoniecAplikacji).
    public class Activity : ContextWrapper
    {
        internal static readonly List<Activity> Stos = new();
        internal static Action KoniecAplikacji;

        private Window okno;
        private Activity wolajacy;
        private int kodZadania = -1;
        internal Result KodWyniku = Result.Canceled;
        internal Intent DaneWyniku;
        internal readonly List<Dialog> Okna = new();

        public bool IsFinishing { get; private set; }
        public virtual Window Window => okno ??= new PhoneWindow(this);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();

        public virtual void SetContentView(int layoutResID) =>
            SetContentView(((LayoutInflater)GetSystemService(LayoutInflaterService)).Inflate(layoutResID, null));

        public virtual void SetContentView(View view) => Window.UstawTresc(view);

        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

        // At once on the UI thread, posted to it from any other.
        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.NaWatku) action(); else Looper.MainLooper.Wyslij(action);
        }

        public virtual void StartActivity(Intent intent) => StartActivityForResult(intent, -1);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Looper.MainLooper.Wyslij(() => Uruchom(intent, this, requestCode));

        internal static void Uruchom(Intent intent, Activity wolajacy, int kodZadania)
        {
            // Only an intent made with a class can start anything here. An action-only intent
            // leaves Klasa null, so Activator throws, where Android would resolve the action to an
            // activity.
            var nowa = (Activity)Activator.CreateInstance(intent.Klasa);
            (nowa.wolajacy, nowa.kodZadania) = (wolajacy, kodZadania);
            Console.Out.WriteLine("START: " + intent.Klasa.Name);
            Stos.Add(nowa);
            // Only OnCreate runs, with a null bundle. Unlike Android, no start, resume, pause or
            // destroy callback is ever made, neither here nor when the activity finishes.
            nowa.OnCreate(null);
        }

        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { KodWyniku = resultCode; DaneWyniku = data; }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Looper.MainLooper.Wyslij(Zakoncz);
        }

        // This one and the ones below it in the task.
        public virtual void FinishAffinity()
        {
            Finish();
            foreach (var a in Stos.Take(Math.Max(Stos.IndexOf(this), 0)).Reverse().ToList()) a.Finish();
        }

        private void Zakoncz()
        {
            Stos.Remove(this);
            if (kodZadania >= 0 && wolajacy?.IsFinishing == false) wolajacy.OnActivityResult(kodZadania, KodWyniku, DaneWyniku);
            (this as AndroidX.Fragment.App.FragmentActivity)?.SupportFragmentManager.UsunWszystkie();
            Okna.Clear();
            if (Stos.Count == 0) KoniecAplikacji?.Invoke();
        }
    }

    // A shown dialog is a window above its activity (the top one when its context is none) until it is dismissed.
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private Window okno;
        private Activity wlasciciel;
        private IDialogInterfaceOnCancelListener sluchaczAnulowania;
        internal bool Anulowalny = true;
        internal Action PoZamknieciu;

        public Dialog(Context context) { Context = context; }
        public Context Context { get; }
        public virtual Window Window => okno ??= new PhoneWindow(Context);
        public virtual bool IsShowing { get; private set; }

        public virtual void SetContentView(View view) => Window.UstawTresc(view);

        public virtual void SetCancelable(bool flag) => Anulowalny = flag;
        public virtual void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => sluchaczAnulowania = listener;

        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            wlasciciel = Context as Activity ?? Activity.Stos.LastOrDefault();
            wlasciciel?.Okna.Add(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            wlasciciel?.Okna.Remove(this);
            PoZamknieciu?.Invoke();
        }

        public virtual void Cancel()
        {
            sluchaczAnulowania?.OnCancel(this);
            Dismiss();
        }
    }

    public class AlertDialog : Dialog
    {
        protected internal AlertDialog(Context context) : base(context) { }

        public class Builder : AlertDialogBuilder<Builder, AlertDialog>
        {
            public Builder(Context context) : base(context, c => new AlertDialog(c)) { }
        }
    }

    // Shared by Android.App.AlertDialog.Builder and AndroidX.AppCompat.App.AlertDialog.Builder: Create() makes
    // the dialog's content a view tree (title, message, view, items, buttons) whose clicks call the handlers.
    public abstract class AlertDialogBuilder<TBuilder, TDialog> : Java.Lang.Object
        where TBuilder : AlertDialogBuilder<TBuilder, TDialog> where TDialog : Dialog
    {
        private readonly Func<Context, TDialog> nowyDialog;
        private string tytul, wiadomosc;
        private View widok;
        private string[] pozycje;
        private EventHandler<DialogClickEventArgs> wyborPozycji;
        private readonly List<(string tekst, EventHandler<DialogClickEventArgs> obsluga, int ktory)> przyciski = new();
        private bool anulowalny = true;

        protected AlertDialogBuilder(Context context, Func<Context, TDialog> nowyDialog) { Context = context; this.nowyDialog = nowyDialog; }

        public Context Context { get; }

        public virtual TBuilder SetTitle(string title) { tytul = title; return (TBuilder)this; }
        public virtual TBuilder SetMessage(string message) { wiadomosc = message; return (TBuilder)this; }
        public virtual TBuilder SetView(View view) { widok = view; return (TBuilder)this; }
        public virtual TBuilder SetCancelable(bool cancelable) { anulowalny = cancelable; return (TBuilder)this; }
        public virtual TBuilder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { pozycje = items; wyborPozycji = handler; return (TBuilder)this; }
        public virtual TBuilder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Przycisk(text, handler, -1);
        public virtual TBuilder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Przycisk(text, handler, -2);

        private TBuilder Przycisk(string tekst, EventHandler<DialogClickEventArgs> obsluga, int ktory)
        {
            przyciski.RemoveAll(p => p.ktory == ktory);
            przyciski.Add((tekst, obsluga, ktory));
            return (TBuilder)this;
        }

        public virtual TDialog Create()
        {
            var dialog = nowyDialog(Context);
            dialog.SetCancelable(anulowalny);
            var tresc = new LinearLayout(Context);
            if (tytul != null) tresc.AddView(new TextView(Context) { Text = tytul });
            if (wiadomosc != null) tresc.AddView(new TextView(Context) { Text = wiadomosc });
            if (widok != null) tresc.AddView(widok);
            for (int i = 0; pozycje != null && i < pozycje.Length; i++)
                tresc.AddView(Klikany(new TextView(Context) { Text = pozycje[i] }, dialog, wyborPozycji, i));
            foreach (var (tekst, obsluga, ktory) in przyciski)
                tresc.AddView(Klikany(new Button(Context) { Text = tekst }, dialog, obsluga, ktory));
            dialog.SetContentView(tresc);
            return dialog;
        }

        private static View Klikany(View v, Dialog dialog, EventHandler<DialogClickEventArgs> obsluga, int ktory)
        {
            v.Click += (s, e) => { obsluga?.Invoke(dialog, new DialogClickEventArgs(ktory)); dialog.Dismiss(); };
            return v;
        }

        public virtual TDialog Show()
        {
            var dialog = Create();
            dialog.Show();
            return dialog;
        }
    }
}
