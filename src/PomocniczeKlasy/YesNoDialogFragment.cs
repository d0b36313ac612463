/*
 * Shows a Yes/No question as a dialog fragment and reports the answer to an IYesNoDialogListener
 * set by the caller.
 */
namespace SelteNex.PomocniczeKlasy
{
    /// <summary>
    /// Pytanie z przyciskami Tak i Nie; odpowiedź trafia do Listener. Cofnięcie okna nie wywołuje żadnej z metod.
    /// </summary>
    public class YesNoDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public interface IYesNoDialogListener
        {
            void OnDialogYesClick();
            void OnDialogNoClick();
        }

        private const string KluczTresci = "TrescPytania";

        public IYesNoDialogListener Listener { get; set; }

        /// <summary>
        /// The question travels in Arguments, which the fragment manager restores when it recreates
        /// the fragment. Listener is not restored and stays null then.
        /// </summary>
        public static YesNoDialogFragment NewInstance(string Tresc)
        {
            Bundle Argumenty = new Bundle();
            Argumenty.PutString(KluczTresci, Tresc);
            return new YesNoDialogFragment { Arguments = Argumenty };
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // With Listener null, both buttons only close the dialog.
            return new AndroidX.AppCompat.App.AlertDialog.Builder(Activity)
                .SetMessage(Arguments.GetString(KluczTresci))
                .SetPositiveButton(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Tak"), (s, e) => Listener?.OnDialogYesClick())
                .SetNegativeButton(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Nie"), (s, e) => Listener?.OnDialogNoClick())
                .Create();
        }
    }
}
