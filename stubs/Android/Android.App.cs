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
        internal readonly Intent Intencja;
        private PendingIntent(Intent intent) { Intencja = intent; }
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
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

    public class Activity : ContextThemeWrapper
    {
        private Window okno;
        internal Result KodWyniku = Result.Canceled;
        internal Intent DaneWyniku;

        public bool IsFinishing { get; private set; }
        public virtual Window Window => okno ??= new PhoneWindow(this);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();

        public virtual void SetContentView(int layoutResID) =>
            SetContentView(((LayoutInflater)GetSystemService(LayoutInflaterService)).Inflate(layoutResID, null));

        public virtual void SetContentView(View view)
        {
            var dekor = (ViewGroup)Window.DecorView;
            dekor.RemoveAllViews();
            dekor.AddView(view);
        }

        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

        // Milestone 1: runs the action at once; the host's UI thread takes it over later.
        public void RunOnUiThread(Action action) => action();

        public virtual void StartActivity(Intent intent) => throw new NotImplementedException("StartActivity: the host starts activities (milestone 2)");
        public virtual void StartActivityForResult(Intent intent, int requestCode) => throw new NotImplementedException("StartActivityForResult: the host starts activities (milestone 2)");

        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { KodWyniku = resultCode; DaneWyniku = data; }
        public virtual void Finish() => IsFinishing = true;
        public virtual void FinishAffinity() => Finish();
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private Window okno;
        private IDialogInterfaceOnCancelListener sluchaczAnulowania;
        internal bool Anulowalny = true;

        public Dialog(Context context) { Context = context; }
        public Context Context { get; }
        public virtual Window Window => okno ??= new PhoneWindow(Context);
        public virtual bool IsShowing { get; private set; }

        public virtual void SetContentView(View view)
        {
            var dekor = (ViewGroup)Window.DecorView;
            dekor.RemoveAllViews();
            dekor.AddView(view);
        }

        public virtual void SetCancelable(bool flag) => Anulowalny = flag;
        public virtual void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => sluchaczAnulowania = listener;
        public virtual void Show() => IsShowing = true;
        public virtual void Dismiss() => IsShowing = false;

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
