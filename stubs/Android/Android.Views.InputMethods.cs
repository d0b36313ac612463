// Stand-in for Android.Views.InputMethods (Mono.Android): the soft keyboard service, obtained only.
namespace Android.Views.InputMethods
{
    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager() { }
    }
}
