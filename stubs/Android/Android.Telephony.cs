// Stand-in for Android.Telephony (Mono.Android): only imported by the app, nothing of it is used.
namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
    }
}
