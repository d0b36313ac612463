// Stand-in for Android.Views (Mono.Android).
namespace Android.Views
{
    public class View : Java.Lang.Object
    {
    }
}
