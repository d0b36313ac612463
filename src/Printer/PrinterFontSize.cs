/*
 * Builds and shows the dialog where font codes for each part of the kitchen printout are edited.
 * Each Pola entry ties a configuration definition to its label and edit field. The fields start
 * from the Biezace property of the same name. The save button writes each text to the stored
 * configuration and back to that property, then clears Biezace's configuration lists.
 */
using Android.App;
using AndroidX.AppCompat.Widget;
using SelteNex.Pomocnicze;

namespace SelteNex.Printer
{
    /// <summary>
    /// Okno kodów fontów drukarki: dla każdej części wydruku kody oddzielone przecinkami, które
    /// PrinterHelpers.CreateFont wysyła przed nią.
    /// </summary>
    public static class PrinterFontSize
    {
        // Biezace ma właściwość o nazwie każdej z tych definicji.
        static readonly (EnumDefinicjaLinijkiKonfiguracji Definicja, string Nazwa, int Etykieta, int Pole)[] Pola =
        {
            (EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_Czas, NazwyZTlumaczeniem.NazwaCzasDruku, Resource.Id.textView_FontCzas, Resource.Id.editText_FontCzas),
            (EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_TypOtwarciaRachunku, NazwyZTlumaczeniem.NazwaTypOtwarciaRachunku, Resource.Id.textView_FontTypOtwarcia, Resource.Id.editText_FontTypOtwarcia),
            (EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_NumerZamowienia, NazwyZTlumaczeniem.NazwaNumerZamowienia, Resource.Id.textView_FontNumerZamowienia, Resource.Id.editText_FontNumerZamowienia),
            (EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_Opis, NazwyZTlumaczeniem.NazwaOpisRachunku, Resource.Id.textView_FontOpis, Resource.Id.editText_FontOpis),
            (EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_NazwaNumerStolika, NazwyZTlumaczeniem.NazwaNumerStolika, Resource.Id.textView_FontNumerStolika, Resource.Id.editText_FontNumerStolika),
            (EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_KtoPrzyjalZamowienie, NazwyZTlumaczeniem.NazwaKtoPrzyjalZamowienie, Resource.Id.textView_FontKtoPrzyjal, Resource.Id.editText_FontKtoPrzyjal),
            (EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_Linijki, NazwyZTlumaczeniem.NazwaPozycjeRachunku, Resource.Id.textView_FontLinijki, Resource.Id.editText_FontLinijki),
        };

        /// <summary>
        /// Zapisz zapisuje wszystkie kody w konfiguracji i w Biezace, i zamyka okno.
        /// </summary>
        public static void CreateView(AlertDialog.Builder mBuilder, LayoutInflater mInflater)
        {
            // Inflated without a parent, because the builder attaches it as the dialog's view.
            View view = mInflater.Inflate(Resource.Layout.printer_font_size, null);
            view.SetBackgroundColor(Pomocnicza.KolorTlaCalosci);

            // Keeps each field with its definition, so the save handler writes back under the same
            // keys it read.
            var Edycje = new List<(EnumDefinicjaLinijkiKonfiguracji Definicja, AppCompatEditText Pole)>();
            foreach (var P in Pola)
            {
                AppCompatTextView Etykieta = view.FindViewById<AppCompatTextView>(P.Etykieta);
                Etykieta.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(P.Nazwa);
                Etykieta.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                AppCompatEditText Pole = view.FindViewById<AppCompatEditText>(P.Pole);
                // The Biezace property is looked up by the definition's name; it must exist and be
                // a string, or this line throws.
                Pole.Text = (string)typeof(Biezace).GetProperty(P.Definicja.ToString()).GetValue(null);
                Pole.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                Pole.BackgroundTintList = Pomocnicza.KolorMenu;
                Edycje.Add((P.Definicja, Pole));
            }

            AppCompatButton Button_Zapisz = view.FindViewById<AppCompatButton>(Resource.Id.button_ZapiszFont);
            Button_Zapisz.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            Button_Zapisz.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            Button_Zapisz.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zapisz");

            mBuilder.SetView(view);
            // Created before the click handler so the handler can dismiss it; SetView must come
            // first for the view to be part of it.
            AlertDialog Dialog = mBuilder.Create();
            Button_Zapisz.Click += (s, e) =>
            {
                foreach (var (Definicja, Pole) in Edycje)
                {
                    // The text is saved as typed, with no check of the comma-separated codes.
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(Definicja, Pole.Text));
                    // Biezace is updated too, so the running app uses the new codes without
                    // reloading the configuration.
                    typeof(Biezace).GetProperty(Definicja.ToString()).SetValue(null, Pole.Text);
                }
                // Called once, after all fields are written.
                Biezace.WyczyscListyKonfiguracji();
                Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zapisano"));
                Dialog.Dismiss();
            };
            Dialog.Show();
        }
    }
}
