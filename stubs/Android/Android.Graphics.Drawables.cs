// Stand-in for Android.Graphics.Drawables (Mono.Android): drawables keep their colour, resource id and tint.
namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        internal Android.Content.Res.ColorStateList TintList { get; private set; }
        public virtual void SetTintList(Android.Content.Res.ColorStateList tint) => TintList = tint;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public virtual Color Color { get; set; }
    }

    // A drawable resource (any id is taken, as the code names raw ids of a former build); 0 for a widget's own parts.
    internal sealed class ZasobDrawable : Drawable
    {
        internal readonly int Id;
        internal ZasobDrawable(int id) { Id = id; }
    }
}
