// Stand-in for Android.Views.Animations (Mono.Android): only imported by the app, nothing of it is used.
namespace Android.Views.Animations
{
    public abstract class Animation : Java.Lang.Object
    {
    }
}
