// Stand-in for AndroidX.Core.Util (Xamarin.AndroidX.Core): only imported by the app, nothing of it is used.
namespace AndroidX.Core.Util
{
    public class ObjectsCompat : Java.Lang.Object
    {
        private ObjectsCompat() { }
    }
}
