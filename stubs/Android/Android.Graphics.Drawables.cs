// Stand-in for Android.Graphics.Drawables (Mono.Android): drawables keep their colour; nothing is drawn, so a tint has no effect.
namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public virtual void SetTintList(Android.Content.Res.ColorStateList tint) { }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public virtual Color Color { get; set; }
    }

    // A drawable resource (any id is taken, as the code names raw ids of a former build) or a widget's own part.
    internal sealed class ZasobDrawable : Drawable
    {
    }
}
