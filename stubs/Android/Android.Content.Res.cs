// Stand-in for Android.Content.Res (Mono.Android).
namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
    }
}
