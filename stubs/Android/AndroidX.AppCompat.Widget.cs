// Stand-in for AndroidX.AppCompat.Widget (Xamarin.AndroidX.AppCompat): the AppCompat widgets and the switch's thumb and track.
using Android.Content;
using Android.Graphics.Drawables;

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatButton : Android.Widget.Button
    {
        public AppCompatButton(Context context) : base(context) { }
    }

    public class AppCompatEditText : Android.Widget.EditText
    {
        public AppCompatEditText(Context context) : base(context) { }
    }

    public class AppCompatTextView : Android.Widget.TextView
    {
        public AppCompatTextView(Context context) : base(context) { }
    }

    public class LinearLayoutCompat : Android.Views.ViewGroup
    {
        public LinearLayoutCompat(Context context) : base(context) { }
    }

    public class SwitchCompat : Android.Widget.CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }

        /// <summary>
        /// Unlike SwitchCompat's themed thumb and track, these placeholders draw nothing and ignore
        /// any tint set on them.
        /// </summary>
        public virtual Drawable ThumbDrawable { get; set; } = new ZasobDrawable();
        public virtual Drawable TrackDrawable { get; set; } = new ZasobDrawable();
    }
}
