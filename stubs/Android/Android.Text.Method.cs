// Stand-in for Android.Text.Method (Mono.Android): only imported by the app, nothing of it is used.
namespace Android.Text.Method
{
    public class DigitsKeyListener : Java.Lang.Object
    {
        private DigitsKeyListener() { }
    }
}
