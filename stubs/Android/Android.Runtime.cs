// Stand-in for Android.Runtime (Mono.Android): the Java object interface and handle ownership.
namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership { }
}
