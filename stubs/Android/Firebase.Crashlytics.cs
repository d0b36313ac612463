// Stand-in for Firebase.Crashlytics (Xamarin.Firebase.Crashlytics): only imported by the app, nothing of it is used.
namespace Firebase.Crashlytics
{
    public class FirebaseCrashlytics : Java.Lang.Object
    {
        private FirebaseCrashlytics() { }
    }
}
