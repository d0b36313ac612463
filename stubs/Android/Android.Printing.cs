// Stand-in for Android.Printing (Mono.Android): only imported by the app, nothing of it is used.
namespace Android.Printing
{
    public sealed class PrintManager : Java.Lang.Object
    {
        private PrintManager() { }
    }
}
