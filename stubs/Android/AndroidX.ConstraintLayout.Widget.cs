// Stand-in for AndroidX.ConstraintLayout.Widget (Xamarin.AndroidX.ConstraintLayout): the constraint layout.
namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : Android.Views.ViewGroup
    {
        public ConstraintLayout(Android.Content.Context context) : base(context) { }
    }
}
