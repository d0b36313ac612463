// Stand-in for Android.Util (Mono.Android): text size units and display metrics.
namespace Android.Util
{
    public enum ComplexUnitType { Sp = 2 }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
    }

    public class StateSet : Java.Lang.Object
    {
    }
}
