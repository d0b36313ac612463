/*
 * Shows a PIN pad dialog that builds the entry digit by digit, masks it with asterisks, checks it
 * against a PIN fetched for the current operator and reports the outcome to the hosting activity.
 * OnAttach binds the activity as listener, OnCreateView wires the digit, OK, correct and cancel
 * buttons, and the click handlers share the _pinBuilder buffer. OK ends in SubmitPin, which
 * compares the stored value with Biezace.PIN of the parsed entry and reports through OnPinEntered.
 * Cancel reports through OnPinCancel. Both of these close the dialog.
 */
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Plugin.Connectivity;
using SelteNex.Pomocnicze;
using System.Text;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SelteNex.Fragmenty
{
    public class PinEntryFragment : DialogFragment
    {
        private TextView _pinDisplay;
        /// <summary>
        /// Holds the unmasked entry. Only AppendDigit, SubmitPin and CorrectPin touch it, and it
        /// lives as long as the fragment instance.
        /// </summary>
        private StringBuilder _pinBuilder = new StringBuilder();
        private IPinEntryListener _listener;

        // Tutaj definiujemy Twoje własne buttony:
        AppCompatButton BtnOK;
        AppCompatButton BtnCancel;
        AppCompatButton BtnCorrect;

        // ---------------------------------------------------------
        // Interfejs, który wykorzystuje Activity do odebrania PIN-u
        // ---------------------------------------------------------
        public interface IPinEntryListener
        {
            void OnPinEntered(bool isPinOk);
            void OnPinCancel();
        }

        // ---------------------------------------------------------
        // Pobieramy listener z rodzica (Activity) w OnAttach
        // ---------------------------------------------------------
        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            if (context is IPinEntryListener listener)
            {
                _listener = listener;
            }
            else
            {
                // Only activities that implement IPinEntryListener can host this dialog. Any other
                // host fails as soon as the fragment attaches.
                throw new System.InvalidCastException(context.ToString()
                    + " must implement IPinEntryListener");
            }
        }

        // ---------------------------------------------------------
        // Tworzymy widok dialogu i ustawiamy działanie buttonów
        // ---------------------------------------------------------
        public override Android.Views.View OnCreateView(
            Android.Views.LayoutInflater inflater,
            Android.Views.ViewGroup container,
            Bundle savedInstanceState)
        {
            // Pobieramy główny layout dialogu (pin_entry_layout)
            var view = inflater.Inflate(Resource.Layout.pin_entry_layout, container, false);

            // TextView z polami na gwiazdki
            _pinDisplay = view.FindViewById<TextView>(Resource.Id.txtPinDisplay);

            // Obsługa przycisków 0–9
            for (int i = 0; i <= 9; i++)
            {
                // The layout must contain views named button0 to button9. The button is used
                // without a null check, so a missing id throws here.
                int buttonId = Resources.GetIdentifier($"button{i}", "id", Context.PackageName);
                var btn = view.FindViewById<AppCompatButton>(buttonId);
                btn.Click += (sender, e) =>
                {
                    // Appends the button's displayed text, not the loop index i, so the digit
                    // entered is whatever the layout labels the button.
                    AppendDigit(((AppCompatButton)sender).Text);
                };
            }

            // Przypisujemy właściwe ID do każdego przycisku z XML
            BtnCancel = view.FindViewById<AppCompatButton>(Resource.Id.pin_anuluj);
            BtnCorrect = view.FindViewById<AppCompatButton>(Resource.Id.pin_popraw);
            BtnOK = view.FindViewById<AppCompatButton>(Resource.Id.pin_ok);

            // Zdarzenia: OK
            BtnOK.Click += (sender, e) => SubmitPin();

            // Zdarzenia: Poprawa
            BtnCorrect.Click += (sender, e) => CorrectPin();

            // Zdarzenia: Anulowanie
            BtnCancel.Click += (sender, e) => CancelPin();
            BtnOK.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("OK");
            BtnCorrect.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Popraw");
            BtnCancel.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Anuluj");

            return view;
        }

        private void AppendDigit(string digit)
        {
            _pinBuilder.Append(digit);
            // Only the length is shown, e.g. after three presses the display reads "***".
            _pinDisplay.Text = new string('*', _pinBuilder.Length);
        }

        private void SubmitPin()
        {
            // Tu sprawdzamy, czy PIN jest poprawny.
            // Gdy jest OK -> wywołujemy _listener.OnPinEntered(true)
            // Gdy błąd -> _listener.OnPinEntered(false)
            // Zamykamy dialog
            string pinonezbazy = SQLDostep.PobierzPINPoOPR(Biezace.OPR_ID);
            // Reads the entry here and fetches the stored PIN just above. Together they decide the
            // single value passed to the listener.
            string pin = _pinBuilder.ToString();
            int pinint = 0;
            // Parsing fails for an empty entry or for a value beyond int range, such as
            // 3000000000. In that case a toast is shown, the dialog stays open and the entry is
            // kept for correction.
            if (!int.TryParse(pin, out pinint))
            {
                Android.Widget.Toast.MakeText(Context, NazwyZTlumaczeniem.NazwaPoTlumaczeniu("PIN musi składać się z cyfr i być krótszy niż 10 znaków"), Android.Widget.ToastLength.Short).Show();
                return;
            }
            // The comparison uses the parsed number, so leading zeros are lost. For example,
            // "0123" and "123" both become 123 and give the same result.
            bool isPinOk = pinonezbazy == Biezace.PIN(pinint).ToString();

            if (_listener != null)
            {
                _listener.OnPinEntered(isPinOk);
            }
            // Closes the dialog after reporting, whether or not the PIN matched.
            Dismiss();
        }

        private void CorrectPin()
        {
            // Clears the whole entry, not just the last digit, and blanks the masked display to
            // match.
            _pinBuilder.Clear();
            _pinDisplay.Text = string.Empty;
        }

        private void CancelPin()
        {
            // Automatyczne anulowanie
            _listener?.OnPinCancel();
            // Notifies the listener first, then closes the dialog.
            Dismiss();
        }
    }
}
