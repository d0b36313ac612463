// Stand-in for Android.Net (Mono.Android): Uri is only named in an alias by the app.
namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
    }
}
