// Stand-in for Android.Database (Mono.Android): only imported by the app, nothing of it is used.
namespace Android.Database
{
    public interface ICursor : Android.Runtime.IJavaObject
    {
    }
}
