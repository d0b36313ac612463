// Stand-in for Android.Provider (Mono.Android): Settings is only named in an alias by the app.
namespace Android.Provider
{
    public sealed class Settings : Java.Lang.Object
    {
        private Settings() { }
    }
}
