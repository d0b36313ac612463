// Stand-in for AndroidX.AppCompat.App (Xamarin.AndroidX.AppCompat): the AppCompat activity and alert dialog.
using Android.Content;

namespace AndroidX.AppCompat.App
{
    /// <summary>
    /// Unlike AndroidX's, adds no support action bar or delegate.
    /// </summary>
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
    }

    public class AlertDialog : Android.App.Dialog
    {
        protected internal AlertDialog(Context context) : base(context) { }

        public class Builder : Android.App.AlertDialogBuilder<Builder, AlertDialog>
        {
            public Builder(Context context) : base(context, c => new AlertDialog(c)) { }
        }
    }
}
