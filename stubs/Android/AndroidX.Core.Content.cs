// Stand-in for AndroidX.Core.Content (Xamarin.AndroidX.Core): only imported by the app, nothing of it is used.
namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        protected ContextCompat() { }
    }
}
