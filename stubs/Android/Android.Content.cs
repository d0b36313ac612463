// Stand-in for Android.Content (Mono.Android): contexts, intents, dialog interfaces and SharedPreferences kept in files.
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string UsbService = "usb";

        public abstract Android.Content.PM.ApplicationInfo ApplicationInfo { get; }
        public abstract Android.Content.Res.AssetManager Assets { get; }
        public abstract Java.IO.File FilesDir { get; }
        public abstract Android.Content.PM.PackageManager PackageManager { get; }
        public abstract string PackageName { get; }
        public abstract Android.Content.Res.Resources Resources { get; }
        public abstract ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode);
        public abstract Java.Lang.Object GetSystemService(string name);
        /// <summary>
        /// The id is ignored and any id gives a new ZasobDrawable. Android throws
        /// Resources.NotFoundException for an unknown id.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.ZasobDrawable();
    }

    // Every context of the app shares the same package, files, assets and resources.
    public class ContextWrapper : Context
    {
        private static readonly Android.Content.Res.AssetManager zasoby = new();
        private static readonly Android.Content.Res.Resources resources = new();
        private static readonly Android.Content.PM.PackageManager menedzerPakietow = new Android.Content.PM.MenedzerPakietow();
        private static readonly Android.Views.InputMethods.InputMethodManager klawiatura = new();
        private static readonly Android.Hardware.Usb.UsbManager usb = new();

        public override Android.Content.PM.ApplicationInfo ApplicationInfo => new() { PackageName = PackageName };
        public override Android.Content.Res.AssetManager Assets => zasoby;
        public override Android.Content.PM.PackageManager PackageManager => menedzerPakietow;
        public override string PackageName => Android.App.Application.Manifest("package") ?? System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name;
        public override Android.Content.Res.Resources Resources => resources;

        public override Java.IO.File FilesDir
        {
            get
            {
                var katalog = Path.Combine(Android.App.Application.KatalogDanych, "files");
                Directory.CreateDirectory(katalog);
                return new Java.IO.File(katalog);
            }
        }

        public override ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) =>
            new SharedPreferences(Path.Combine(Android.App.Application.KatalogDanych, "shared_prefs", name + ".xml"));

        public override Java.Lang.Object GetSystemService(string name) => name switch
        {
            LayoutInflaterService => new Android.Views.Inflater(this),
            InputMethodService => klawiatura,
            UsbService => usb,
            _ => null,
        };
    }

    [Flags]
    public enum FileCreationMode { Private = 0 }

    // Only the class to start is kept: the app reads no action and no extra back.
    public class Intent : Java.Lang.Object
    {
        public Intent() { }
        public Intent(string action) { }
        public Intent(Context packageContext, Type type) { Klasa = type; }

        internal Type Klasa { get; }

        public virtual Intent PutExtra(string name, string value) => this;
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface IDialogInterface : IJavaObject
    {
    }

    public interface IDialogInterfaceOnCancelListener : IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface ISharedPreferences : IJavaObject
    {
        IDictionary<string, object> All { get; }
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutString(string key, string value);
    }

    // One file a name, in Android's shared_prefs XML: <map><string name="k">v</string>...</map> (the app puts strings only).
    // Every read goes to the file, so a new object or a new process sees what was committed.
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly object blokada = new();
        private readonly string plik;

        public SharedPreferences(string plik) { this.plik = plik; }

        public IDictionary<string, object> All => Czytaj();
        public ISharedPreferencesEditor Edit() => new Edytor(this);
        public string GetString(string key, string defValue) => Czytaj().TryGetValue(key, out var v) ? (string)v : defValue;

        private Dictionary<string, object> Czytaj()
        {
            var wynik = new Dictionary<string, object>();
            lock (blokada)
            {
                if (!File.Exists(plik)) return wynik;
                foreach (var e in XElement.Load(plik).Elements())
                    wynik[(string)e.Attribute("name")] = e.Name.LocalName == "string" ? e.Value : throw new InvalidDataException($"{plik}: unknown entry <{e.Name}>");
            }
            return wynik;
        }

        private void Zapisz(bool wyczysc, Dictionary<string, object> zmiany)
        {
            lock (blokada)
            {
                var dane = wyczysc ? new Dictionary<string, object>() : Czytaj();
                foreach (var (k, v) in zmiany)
                    if (v == null) dane.Remove(k); else dane[k] = v;
                var mapa = new XElement("map", dane.Select(p => new XElement("string", new XAttribute("name", p.Key), p.Value)));
                Directory.CreateDirectory(Path.GetDirectoryName(plik));
                new XDocument(new XDeclaration("1.0", "utf-8", "yes"), mapa).Save(plik + ".tmp");
                File.Move(plik + ".tmp", plik, true);
            }
        }

        private sealed class Edytor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences preferencje;
            private readonly Dictionary<string, object> zmiany = new();
            private bool wyczysc;

            public Edytor(SharedPreferences preferencje) { this.preferencje = preferencje; }

            public ISharedPreferencesEditor Clear() { wyczysc = true; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) { zmiany[key] = value; return this; }

            public bool Commit()
            {
                preferencje.Zapisz(wyczysc, zmiany);
                zmiany.Clear();
                wyczysc = false;
                // Commit returns true or throws. A failed write raises the IO exception instead of
                // the false that Android returns.
                return true;
            }
        }
    }
}
