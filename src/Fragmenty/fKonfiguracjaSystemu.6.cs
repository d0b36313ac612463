using Android.Views.InputMethods;
using Android.Net;
using Android.Net.Wifi;
using System.Net.Security;
using System.Net.WebSockets;
using Android.Bluetooth;
using SelteNex.Pomocnicze;
using AndroidX.Lifecycle;

using Android;
using AndroidX.AppCompat.Widget;
using System.Security.Cryptography.X509Certificates;
using AndroidX.Core.Content;
using Android.Content.Res;
using Plugin.Connectivity.Abstractions;
using SelteNex.Renderowanie;

namespace SelteNex.Fragmenty
{
    public partial class fKonfiguracjaSystemu : FragmentBazowy, View.IOnFocusChangeListener, IDialogInterfaceOnCancelListener, Android.Media.MediaPlayer.IOnCompletionListener, QuestionDialogFragment.IQuestionDialogListener, ColorSettingsDialogFragment.IColorSettingsListener
    {
    }
}
