// Stand-in for Android.Content (Mono.Android): contexts, intents, dialog interfaces and SharedPreferences kept in files.
using System.Globalization;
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
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.ZasobDrawable(id);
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

    public class Intent : Java.Lang.Object
    {
        private readonly Android.OS.Bundle dodatki = new();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(Context packageContext, Type type) { Klasa = type; }

        public string Action { get; }
        internal Type Klasa { get; }

        public virtual Intent PutExtra(string name, string value) { dodatki.PutString(name, value); return this; }
        public virtual string GetStringExtra(string name) => dodatki.GetString(name);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnCancelListener : IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface ISharedPreferences : IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        void Apply();
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
    }

    // One file a name, in Android's shared_prefs XML: <map><string name="k">v</string><int name="k" value="1" />...</map>.
    // Every read goes to the file, so a new object or a new process sees what was committed.
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly object blokada = new();
        private readonly string plik;

        public SharedPreferences(string plik) { this.plik = plik; }

        public IDictionary<string, object> All => Czytaj();
        public bool Contains(string key) => Czytaj().ContainsKey(key);
        public ISharedPreferencesEditor Edit() => new Edytor(this);
        public bool GetBoolean(string key, bool defValue) => Pobierz(key, defValue);
        public float GetFloat(string key, float defValue) => Pobierz(key, defValue);
        public int GetInt(string key, int defValue) => Pobierz(key, defValue);
        public long GetLong(string key, long defValue) => Pobierz(key, defValue);
        public string GetString(string key, string defValue) => Pobierz(key, defValue);

        // A value stored with another type throws, as Android's ClassCastException.
        private T Pobierz<T>(string klucz, T domyslna) => Czytaj().TryGetValue(klucz, out var v) ? (T)v : domyslna;

        private Dictionary<string, object> Czytaj()
        {
            var wynik = new Dictionary<string, object>();
            lock (blokada)
            {
                if (!File.Exists(plik)) return wynik;
                foreach (var e in XElement.Load(plik).Elements())
                {
                    string nazwa = (string)e.Attribute("name"), w = (string)e.Attribute("value");
                    wynik[nazwa] = e.Name.LocalName switch
                    {
                        "string" => e.Value,
                        "int" => int.Parse(w, CultureInfo.InvariantCulture),
                        "long" => long.Parse(w, CultureInfo.InvariantCulture),
                        "float" => float.Parse(w, CultureInfo.InvariantCulture),
                        "boolean" => bool.Parse(w),
                        _ => throw new InvalidDataException($"{plik}: unknown entry <{e.Name}>"),
                    };
                }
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
                var mapa = new XElement("map", dane.Select(p => p.Value switch
                {
                    string s => new XElement("string", new XAttribute("name", p.Key), s),
                    bool b => new XElement("boolean", new XAttribute("name", p.Key), new XAttribute("value", b ? "true" : "false")),
                    _ => new XElement(p.Value is float ? "float" : p.Value is long ? "long" : "int", new XAttribute("name", p.Key),
                        new XAttribute("value", Convert.ToString(p.Value, CultureInfo.InvariantCulture))),
                }));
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
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Wstaw(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Wstaw(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Wstaw(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Wstaw(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Wstaw(key, value);
            public ISharedPreferencesEditor Remove(string key) => Wstaw(key, null);
            public void Apply() => Commit();

            public bool Commit()
            {
                preferencje.Zapisz(wyczysc, zmiany);
                zmiany.Clear();
                wyczysc = false;
                return true;
            }

            private ISharedPreferencesEditor Wstaw(string klucz, object wartosc) { zmiany[klucz] = wartosc; return this; }
        }
    }
}
