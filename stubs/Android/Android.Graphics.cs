// Stand-in for Android.Graphics (Mono.Android): colours, typefaces and paint flags.
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        public Color(int argb) { this.argb = argb; }

        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public static implicit operator int(Color c) => c.argb;

        // "#RRGGBB" or "#AARRGGBB"; anything else throws, as Android's IllegalArgumentException("Unknown color").
        public static Color ParseColor(string colorString)
        {
            // Colour names such as "red", which Android's parseColor accepts, throw here.
            if (colorString == null || (colorString.Length != 7 && colorString.Length != 9) || colorString[0] != '#'
                || !uint.TryParse(colorString.AsSpan(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var wartosc))
                throw new ArgumentException("Unknown color: " + colorString, nameof(colorString));
            return new Color(unchecked((int)(colorString.Length == 7 ? wartosc | 0xFF000000 : wartosc)));
        }

        public static Color Black => new(unchecked((int)0xFF000000));
        public static Color Blue => new(unchecked((int)0xFF0000FF));
        public static Color DarkGreen => new(unchecked((int)0xFF006400));
        public static Color DeepPink => new(unchecked((int)0xFFFF1493));
        public static Color LightGray => new(unchecked((int)0xFFD3D3D3));
        public static Color LightGreen => new(unchecked((int)0xFF90EE90));
        public static Color OrangeRed => new(unchecked((int)0xFFFF4500));
        public static Color Red => new(unchecked((int)0xFFFF0000));
        public static Color Transparent => new(0);
        public static Color White => new(unchecked((int)0xFFFFFFFF));
        public static Color Yellow => new(unchecked((int)0xFFFFFF00));

        public override string ToString() => "#" + argb.ToString("X8", CultureInfo.InvariantCulture);
    }

    [Flags]
    public enum PaintFlags { UnderlineText = 8 }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2 }

    public class Typeface : Java.Lang.Object
    {
        private Typeface() { }

        // As Android, a font asset that is not there is an error ("Font asset not found").
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) =>
            File.Exists(Android.Content.Res.AssetManager.Sciezka(path)) ? new Typeface() : throw new Java.Lang.RuntimeException("Font asset not found " + path);
    }
}
