/*
 * Shows a dialog listing up to seven answers for one question, highlights the preselected one and
 * reports the tapped answer to the parent fragment. NewInstance packs the question id, answers and
 * preselected text into the fragment's Arguments. OnCreate reads them back, and because they sit
 * in Arguments they are also restored when the fragment is recreated. OnCreateView inflates the
 * layout and SetupViews fills the answer views and the exit view. Either click handler reports
 * through IQuestionDialogListener.OnAnswerSelected and then dismisses.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Newtonsoft.Json.Linq;
using SelteNex.Pomocnicze;
using System.Collections.Generic;
using System.Linq;

namespace SelteNex.Fragmenty
{
    public class QuestionDialogFragment : DialogFragment
    {
        private int _questionID;
        private List<string> _possibleAnswers = new List<string>();
        private IQuestionDialogListener _listener;
        /// <summary>
        /// Holds the preselected answer text. Answers equal to it get the hover colours.
        /// </summary>
        string Wybrana = string.Empty;

        /// <summary>
        /// These keys must match between NewInstance, which writes the bundle, and OnCreate, which
        /// reads it.
        /// </summary>
        private const string ArgQuestionId = "question_id";
        private const string ArgPossibleAnswers = "possible_answers";
        private const string ArgWybrana = "wybrana";

        // Interfejs dla zwrotnego przekazania wyniku do fragmentu nadrzędnego
        public interface IQuestionDialogListener
        {
            void OnAnswerSelected(int questionID, string selectedAnswer, int selectedItem);
        }


        /// <summary>
        /// Statyczna metoda do tworzenia fragmentu z parametrami
        /// </summary>
        public static QuestionDialogFragment NewInstance(
            int questionID,
            List<string> possibleAnswers,
            string Wybrana)
        {
            var fragment = new QuestionDialogFragment();

            var bundle = new Bundle();
            bundle.PutInt(ArgQuestionId, questionID);
            bundle.PutStringArrayList(ArgPossibleAnswers, possibleAnswers);
            bundle.PutString(ArgWybrana, Wybrana);

            fragment.Arguments = bundle;
            return fragment;
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);

            // Listenerem jest fragment nadrzędny:
            var listener = ParentFragment as IQuestionDialogListener;
            if (listener != null)
            {
                _listener = listener;
            }
            else
            {
                // The dialog must be shown through a fragment's child fragment manager, and that
                // parent must implement the interface. Shown from an activity, ParentFragment is
                // null and this throws.
                throw new System.InvalidCastException(ParentFragment + " must implement IQuestionDialogListener");

            }
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Without Arguments, that is when the fragment is built without NewInstance, the
            // defaults stay: id 0, an empty answer list and an empty preselection.
            if (Arguments != null)
            {
                _questionID = Arguments.GetInt(ArgQuestionId);
                // If the list is missing, this becomes null and SetupViews returns early, leaving
                // the views as inflated.
                _possibleAnswers = Arguments.GetStringArrayList(ArgPossibleAnswers)?.ToList();
                Wybrana = Arguments.GetString(ArgWybrana);
            }
        }
        public override View OnCreateView(
            Android.Views.LayoutInflater inflater,
            Android.Views.ViewGroup container,
            Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.question_fragment_layout, container, false);

            // Ustawiamy widoczne pola + teksty
            SetupViews(view);

            return view;
        }

        private void SetupViews(View view)
        {
            // Because of this early return, the exit view is also not wired when there are no
            // answers.
            if (_possibleAnswers == null)
                return;

            // Jako że w Android trzeba wskazywać każdy TextView z osobna,
            // spróbujemy ustawić do 7 pozycji + przycisk "Wyjdź"
            int[] textViewIds = new int[] {
                Resource.Id.txt_answer_1,
                Resource.Id.txt_answer_2,
                Resource.Id.txt_answer_3,
                Resource.Id.txt_answer_4,
                Resource.Id.txt_answer_5,
                Resource.Id.txt_answer_6,
                Resource.Id.txt_answer_7
            };

            // The exit view is set up before the answers, so it is shown whenever the answer list
            // exists, even if it is empty.
            var wyjdzTextView = view.FindViewById<AppCompatTextView>(Resource.Id.TextView6);
            wyjdzTextView.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Wyjdź");
            wyjdzTextView.Visibility = ViewStates.Visible;
            wyjdzTextView.Click += TextViewWyjdz_Click;
            for (int i = 0; i < textViewIds.Length; i++)
            {
                var txt = view.FindViewById<AppCompatTextView>(textViewIds[i]);
                if (txt != null)
                {
                    // Views beyond the answer count are hidden. For example, with three answers,
                    // views 1 to 3 are shown and views 4 to 7 are Gone, while answers past the
                    // seventh are never shown.
                    if (i < _possibleAnswers.Count)
                    {
                        txt.Text = _possibleAnswers[i];
                        txt.Visibility = ViewStates.Visible;
                        // Stores the zero-based position so TextView_Click can report which item
                        // was tapped.
                        txt.Tag = new Java.Lang.Integer(i); // do rozpoznawania w onClick
                        // Matching is by text, so every answer whose text equals Wybrana is
                        // highlighted.
                        if (_possibleAnswers[i] != Wybrana)
                        {
                            txt.BackgroundTintList = Pomocnicza.KolorMenu;
                            txt.SetTextColor(Pomocnicza.KolorPodswietleniaLinijki);
                        }

                        else
                        {
                            txt.BackgroundTintList = Pomocnicza.KolorHoveru;
                            txt.SetTextColor(Pomocnicza.KolorNapisuHoveru);
                        }
                        txt.Click += TextView_Click;
                    }
                    else
                    {
                        // Nie ma tyle odpowiedzi -> ukrywamy
                        txt.Visibility = ViewStates.Gone;
                    }
                }
            }
        }

        // Obsługa: kliknięcie w konkretny TextView odpowiedzi
        private void TextView_Click(object sender, System.EventArgs e)
        {
            var tv = sender as AppCompatTextView;
            if (tv == null)
                return;

            // Odczytujemy tekst tej odpowiedzi
            var wybranaOdpowiedz = tv.Text;
            // Odczytujemy indeks
            var index = tv.Tag == null ? -1 : (int)tv.Tag;

            // Przekazujemy wynik do listenera
            _listener?.OnAnswerSelected(_questionID, wybranaOdpowiedz, index);
            // i zamykamy fragment
            Dismiss();
        }

        // Kliknięcie przycisku "Wyjdź"
        private void TextViewWyjdz_Click(object sender, System.EventArgs e)
        {
            // Odpowiednik "Cancel" - przekazujemy znacznik wyjścia
            _listener?.OnAnswerSelected(_questionID, "EXITFROMQUESTION", -1);
            // The exit path reuses OnAnswerSelected with the sentinel text "EXITFROMQUESTION" and
            // index -1 instead of a separate callback, so the listener must check for them.
            Dismiss();
        }
    }
}
