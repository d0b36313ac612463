// Stand-in for Java.Interop (Mono.Android): only imported by the app, nothing of it is used.
namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
    }
}
