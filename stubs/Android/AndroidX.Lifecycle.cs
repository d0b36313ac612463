// Stand-in for AndroidX.Lifecycle (Xamarin.AndroidX.Lifecycle): only imported by the app, nothing of it is used.
namespace AndroidX.Lifecycle
{
    public interface ILifecycleOwner : Android.Runtime.IJavaObject
    {
    }
}
