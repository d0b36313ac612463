// Stand-in for Android.Text.Style (Mono.Android): only imported by the app, nothing of it is used.
namespace Android.Text.Style
{
    public class UnderlineSpan : Java.Lang.Object
    {
    }
}
