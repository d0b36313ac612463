// Stand-in for AndroidX.Core.View (Xamarin.AndroidX.Core): only imported by the app, nothing of it is used.
namespace AndroidX.Core.View
{
    public class ViewCompat : Java.Lang.Object
    {
        protected ViewCompat() { }
    }
}
