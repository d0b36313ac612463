// Stand-in for Android.Widget (Mono.Android).
namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
    }
}
