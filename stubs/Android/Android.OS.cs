// Stand-in for Android.OS (Mono.Android).
namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
    }
}
