// Stand-in for Android.Content (Mono.Android).
namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
    }
}
