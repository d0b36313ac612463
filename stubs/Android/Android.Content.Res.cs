// Stand-in for Android.Content.Res (Mono.Android): assets (folder Assets beside the app), resources by name from res/R.txt, colour state lists.
using System.Globalization;

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        internal AssetManager() { }

        internal static string Sciezka(string fileName) => Path.Combine(AppContext.BaseDirectory, "Assets", fileName);

        public AssetFileDescriptor OpenFd(string fileName) =>
            File.Exists(Sciezka(fileName)) ? new AssetFileDescriptor(Sciezka(fileName)) : throw new FileNotFoundException(fileName, Sciezka(fileName));
    }

    public class AssetFileDescriptor : Java.Lang.Object
    {
        internal AssetFileDescriptor(string sciezka)
        {
            FileDescriptor = new Java.IO.FileDescriptor(sciezka);
            Length = new FileInfo(sciezka).Length;
        }

        public Java.IO.FileDescriptor FileDescriptor { get; }
        public long StartOffset => 0;
        public long Length { get; }
        public virtual void Close() { }
    }

    public class ColorStateList : Java.Lang.Object
    {
        // As Android, ValueOf hands out one instance a colour while it is in use.
        private static readonly Dictionary<int, WeakReference<ColorStateList>> pamiec = new();

        private ColorStateList(int kolor) { DefaultColor = kolor; }

        public int DefaultColor { get; }

        public static ColorStateList ValueOf(Android.Graphics.Color color)
        {
            lock (pamiec)
            {
                if (pamiec.TryGetValue(color, out var slaba) && slaba.TryGetTarget(out var lista)) return lista;
                lista = new ColorStateList(color);
                pamiec[color] = new WeakReference<ColorStateList>(lista);
                return lista;
            }
        }

        public override string ToString() => new Android.Graphics.Color(DefaultColor).ToString();
    }

    public class Resources : Java.Lang.Object
    {
        private static Dictionary<(string typ, string nazwa), int> identyfikatory;
        private static Dictionary<(string typ, string nazwa), string> wartosci;

        internal Resources() { }

        public virtual Android.Util.DisplayMetrics DisplayMetrics { get; } = new() { Density = 1f };

        // R.txt from the resource step: "int id button0 0x7f080001"; 0 when there is no such resource, as Android.
        public virtual int GetIdentifier(string name, string defType, string defPackage) =>
            Identyfikatory.TryGetValue((defType, name), out var id) ? id : 0;

        private static Dictionary<(string typ, string nazwa), int> Identyfikatory => identyfikatory ??=
            File.ReadLines(Sciezka("R.txt")).Select(l => l.Split(' ')).Where(c => c.Length == 4 && c[0] == "int" && c[3].StartsWith("0x"))
                .ToDictionary(c => (c[1], c[2]), c => int.Parse(c[3].Substring(2), NumberStyles.HexNumber));

        internal static string Sciezka(params string[] czesci) => Path.Combine(AppContext.BaseDirectory, "res", Path.Combine(czesci));

        // The name R.txt gives an id of that type (a layout's file name, a view's id), null for an id it does not know.
        internal static string Nazwa(string typ, int id) => Identyfikatory.FirstOrDefault(p => p.Key.typ == typ && p.Value == id).Key.nazwa;

        // "@string/x", "@color/x" from res/values; anything else is the value itself.
        internal static string Wartosc(string atrybut)
        {
            if (atrybut == null || !atrybut.StartsWith('@') || !atrybut.Contains('/')) return atrybut;
            wartosci ??= Directory.GetFiles(Sciezka("values"), "*.xml").SelectMany(p => System.Xml.Linq.XElement.Load(p).Elements())
                .GroupBy(e => (e.Name.LocalName, (string)e.Attribute("name"))).ToDictionary(g => g.Key, g => g.Last().Value);
            return wartosci.TryGetValue((atrybut[1..atrybut.IndexOf('/')], atrybut[(atrybut.IndexOf('/') + 1)..]), out var w) ? Wartosc(w) : atrybut;
        }
    }
}
