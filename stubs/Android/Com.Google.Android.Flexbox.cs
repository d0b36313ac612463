// Stand-in for Com.Google.Android.Flexbox (Xamarin.Google.Android.FlexboxLayout): only imported by the app, nothing of it is used.
namespace Com.Google.Android.Flexbox
{
    public class FlexboxLayout : global::Android.Views.ViewGroup
    {
        public FlexboxLayout(global::Android.Content.Context context) : base(context) { }
    }
}
