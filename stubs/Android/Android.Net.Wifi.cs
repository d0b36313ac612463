// Stand-in for Android.Net.Wifi (Mono.Android): only imported by the app, nothing of it is used.
namespace Android.Net.Wifi
{
    public sealed class WifiManager : Java.Lang.Object
    {
        private WifiManager() { }
    }
}
