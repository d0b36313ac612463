/*
 * Shows a dialog for one schema position's font, with a size field and bold, underline and italic
 * switches. NewInstance stores the position and title in Arguments. On Zapisz the dialog reads
 * them back and passes the position, the parsed size and the three switch states to Listener.
 */
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;

namespace SelteNex.Fragmenty
{
    /// <summary>
    /// Czcionka miejsca schematu: wielkość, pogrubienie, podkreślenie, kursywa. Zapisz przekazuje je do Listener
    /// z numerem miejsca; wielkość, która nie jest liczbą, przychodzi jako -1.
    /// </summary>
    public class FontConfigFragment : AndroidX.Fragment.App.DialogFragment
    {
        public interface IFontConfigListener
        {
            void OnFontConfigSubmitted(int position, int size, bool bold, bool underline, bool kursywa);
        }

        private const string KluczPozycji = "Pozycja", KluczTytulu = "Tytul";

        public IFontConfigListener Listener { get; set; }

        /// <summary>
        /// Position and title travel in the fragment's Arguments bundle, which Android restores
        /// when it recreates the fragment, unlike properties set on the instance.
        /// </summary>
        public static FontConfigFragment NewInstance(int Pozycja, string Tytul)
        {
            Bundle Argumenty = new Bundle();
            Argumenty.PutInt(KluczPozycji, Pozycja);
            Argumenty.PutString(KluczTytulu, Tytul);
            return new FontConfigFragment { Arguments = Argumenty };
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View Widok = LayoutInflater.From(Activity).Inflate(Resource.Layout.font_config_dialog, null);
            var Wielkosc = Widok.FindViewById<AppCompatEditText>(Resource.Id.editTextWielkoscFontu);
            // Index 0 is bold, 1 underline and 2 italic, the same order in which
            // OnFontConfigSubmitted receives them.
            var Przelaczniki = new[] { Resource.Id.switchPogrubienie, Resource.Id.switchPodkreslenie, Resource.Id.switchKursywa }
                .Select(Widok.FindViewById<SwitchCompat>).ToArray();
            Wielkosc.Hint = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaWielkoscCzcionkiFont);
            // The size field starts at the global WielkoscCzcionki for every position.
            Wielkosc.Text = Biezace.WielkoscCzcionki.ToString();
            Przelaczniki[0].Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaPogrubienie);
            Przelaczniki[1].Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaPodkreslenie);
            Przelaczniki[2].Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaKursywa);
            // The size is parsed only when Zapisz is pressed: empty or non-numeric text gives -1
            // and "14" gives 14. With no Listener nothing happens, and Anuluj just closes the
            // dialog.
            return new AlertDialog.Builder(Activity)
                .SetTitle(Arguments.GetString(KluczTytulu))
                .SetView(Widok)
                .SetPositiveButton(NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaZapisz), (s, e) => Listener?.OnFontConfigSubmitted(Arguments.GetInt(KluczPozycji),
                    int.TryParse(Wielkosc.Text, out int Rozmiar) ? Rozmiar : -1, Przelaczniki[0].Checked, Przelaczniki[1].Checked, Przelaczniki[2].Checked))
                .SetNegativeButton(NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaAnuluj), null)
                .Create();
        }
    }
}
