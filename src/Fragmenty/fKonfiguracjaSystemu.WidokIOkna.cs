/*
 * Builds the system settings page. ZnajdzObiekty looks up every control, WpiszNazwy gives rows and
 * switches translated text with their untranslated Polish name as Tag, and the other steps of
 * OnCreateView fill, colour and wire them. TextViewClick, OnFocusChange and OnCancel identify a
 * control through that Tag, and ListaTextView and ListatViewEdit tie each edit field to its row.
 * Rows open dialogs: the database connection dialog, whose fields save on losing focus; the line
 * states dialog, whose rows keep their choice in Tag until OnCancel; and the colour and sorting
 * dialog, which reports back through OnColorSelected.
 */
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
        #region przypisane obiekty
        /// <summary>
        /// Root of the inflated layout; every lookup in ZnajdzObiekty goes through it, so
        /// OnCreateView sets it first.
        /// </summary>
        View widok;
        /// <summary>
        /// Rows listed in ListaTextView; their Tag, set in WpiszNazwy, is the Polish name the click
        /// and focus handlers match.
        /// </summary>
        AppCompatTextView textView_NazwaKonfiguracjaSystemu, textView_KonfiguracjaJezyk, textView_KonfiguracjaRodzajSystemu, textView_KonfiguracjaSerwer,
            textView_Dzwiek, textView_Dzwiek2, textView_Dzwiek3, textView_Drukarka, textView_KonfiguracjaIloscMiejscPoPrzecinku, textView_KonfiguracjaRodzajWagi,
            textView_CzyWagaPodlacznona, textView_ZmianaPoCzasie1, textView_ZycieRachunku, textView_NazwaWielkoscRachunku, textView_SekundyDoOdswierzeniaRachunkow,
            textView_WielkoscMenuDolnego, textView_PoJakimCzasieLinijkaJakoDobonowana,
            textView_KonfiguracjaJezykEdit, textView_KonfiguracjaRodzajSystemuEdit, textView_KonfiguracjaIloscMiejscPoPrzecinkuEdit, textView_KonfiguracjaRodzajWagiEdit,
            Audio1, Audio2, Audio3, Audio4, Audio5, Audio6;
        /// <summary>
        /// Number fields: each gets FocusChange in ZnajdzObiekty and the Tag of its row in
        /// WpiszNazwy.
        /// </summary>
        AppCompatEditText textView_CzyWagaPodlacznonaEdit, textView_NazwaWielkoscRachunkuEdit, textView_SekundyDoOdswierzeniaRachunkowEdit, textView_WielkoscMenuDolnegoEdit,
            EditText_PoJakimCzasieLinijkaJakoDobonowana;
        LinearLayoutCompat LinearTekstIkonaDoKonfSystemu, LinearZycieRachunkuIkony;
        AndroidX.ConstraintLayout.Widget.ConstraintLayout ConstraintListaParametrowKonfiguracji, ConstraintListaParametrowKonfiguracji2;
        ImageView IkonaDoTextView_NazwaKonfiguracjaSystemu, icons_rachunek_18, produkcja_icon_s, wyprodukowany_icon_s, do_odbioru_icon_s, zatwierdzony_do_odbioru_icon_s,
            wydany_icon_s, delete_icons_s, IkonaWydrukowany;
        /// <summary>
        /// Their texts and Tags are set in the same WpiszNazwy loop as the rows, since SwitchCompat
        /// is a TextView.
        /// </summary>
        SwitchCompat SwitchCompat_CzyPokazywacTylkoZmienione, SwitchCompat_CzyPokazywacZawartoscSkladnika, SwitchCompat_CzyPokazywacGarmazerke, SwitchCompat_CzyLiczycRachunki,
            SwitchCompat_CzyPotwierdzenieZatwierdzenia, SwitchCompat_CzyWyjaczycDzwiek, SwitchCompat_CzyWysylacWiadomoscDoKelnera, SwitchCompat_CzyPokazywacPinezke,
            SwitchCompat_CzyPokazywacZegar, SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc, SwitchCompat_CzyNoweRachunkiZLewej, SwitchCompat_CzyZaznaczacCalaKolejnosc,
            SwitchCompat_CzyPokazywacInne, SwitchCompat_CzyPokazywacNaStolik, SwitchCompat_CzyPokazywacNaWynos, SwitchCompat_CzyPokazywacZDostawa;
        /// <summary>
        /// The line states dialog and the connection dialog; both report cancelling to this
        /// fragment through SetOnCancelListener(this).
        /// </summary>
        Android.App.AlertDialog Dialog, DialogPolaczenieZBaza;
        /// <summary>
        /// Replaced by a new instance on every ShowColorSettingsDialog.
        /// </summary>
        ColorSettingsDialogFragment MenuKoloryISortowanie;
        #endregion

        /// <summary>
        /// WpiszDaneDoKontrolek sets the switches before PodepnijZdarzenia attaches their handlers,
        /// so loading them saves nothing.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to
            // container itself.
            widok = inflater.Inflate(Resource.Layout.layout_konfiguracja_systemu, container, false);
            ZnajdzObiekty();
            // WpiszNazwy runs right after the lookups because it needs the controls and sets the
            // Tags that the handlers attached last match on.
            WpiszNazwy();
            WpiszDaneDoKontrolek();
            Pokoloruj();
            PodepnijZdarzenia();
            return widok;
        }

        /// <summary>
        /// Looks up every control by id, then builds the two lists and attaches FocusChange to the
        /// five number fields; it must run before anything else touches a control.
        /// </summary>
        public override void ZnajdzObiekty()
        {
            // FindViewById returns null for an id missing from this layout, and the first use of
            // that field would then throw.
            textView_NazwaKonfiguracjaSystemu = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_NazwaKonfiguracjaSystemu);
            textView_KonfiguracjaJezyk = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_KonfiguracjaJezyk);
            textView_KonfiguracjaRodzajSystemu = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_KonfiguracjaRodzajSystemu);
            textView_KonfiguracjaSerwer = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_KonfiguracjaSerwer);
            textView_Dzwiek = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_Dzwiek);
            textView_Dzwiek2 = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_Dzwiek2);
            textView_Dzwiek3 = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_Dzwiek3);
            textView_Drukarka = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_Drukarka);
            textView_KonfiguracjaIloscMiejscPoPrzecinku = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_KonfiguracjaIloscMiejscPoPrzecinku);
            textView_KonfiguracjaRodzajWagi = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_KonfiguracjaRodzajWagi);
            textView_CzyWagaPodlacznona = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_CzyWagaPodlacznona);
            textView_ZmianaPoCzasie1 = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_ZmianaPoCzasie1);
            textView_ZycieRachunku = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_ZycieRachunku);
            textView_NazwaWielkoscRachunku = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_NazwaWielkoscRachunku);
            textView_SekundyDoOdswierzeniaRachunkow = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_SekundyDoOdswierzeniaRachunkow);
            textView_WielkoscMenuDolnego = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_WielkoscMenuDolnego);
            textView_PoJakimCzasieLinijkaJakoDobonowana = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_PoJakimCzasieLinijkaJakoDobonowana);
            textView_KonfiguracjaJezykEdit = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_KonfiguracjaJezykEdit);
            textView_KonfiguracjaRodzajSystemuEdit = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_KonfiguracjaRodzajSystemuEdit);
            textView_KonfiguracjaIloscMiejscPoPrzecinkuEdit = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_KonfiguracjaIloscMiejscPoPrzecinkuEdit);
            textView_KonfiguracjaRodzajWagiEdit = widok.FindViewById<AppCompatTextView>(Resource.Id.textView_KonfiguracjaRodzajWagiEdit);

            textView_CzyWagaPodlacznonaEdit = widok.FindViewById<AppCompatEditText>(Resource.Id.textView_CzyWagaPodlacznonaEdit);
            textView_NazwaWielkoscRachunkuEdit = widok.FindViewById<AppCompatEditText>(Resource.Id.textView_NazwaWielkoscRachunkuEdit);
            textView_SekundyDoOdswierzeniaRachunkowEdit = widok.FindViewById<AppCompatEditText>(Resource.Id.textView_SekundyDoOdswierzeniaRachunkowEdit);
            textView_WielkoscMenuDolnegoEdit = widok.FindViewById<AppCompatEditText>(Resource.Id.textView_WielkoscMenuDolnegoEdit);
            EditText_PoJakimCzasieLinijkaJakoDobonowana = widok.FindViewById<AppCompatEditText>(Resource.Id.EditText_PoJakimCzasieLinijkaJakoDobonowana);

            LinearTekstIkonaDoKonfSystemu = widok.FindViewById<LinearLayoutCompat>(Resource.Id.LinearTekstIkonaDoKonfSystemu);
            LinearZycieRachunkuIkony = widok.FindViewById<LinearLayoutCompat>(Resource.Id.LinearZycieRachunkuIkony);
            ConstraintListaParametrowKonfiguracji = widok.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.ConstraintListaParametrowKonfiguracji);
            ConstraintListaParametrowKonfiguracji2 = widok.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.ConstraintListaParametrowKonfiguracji2);

            IkonaDoTextView_NazwaKonfiguracjaSystemu = widok.FindViewById<ImageView>(Resource.Id.IkonaDoTextView_NazwaKonfiguracjaSystemu);
            icons_rachunek_18 = widok.FindViewById<ImageView>(Resource.Id.icons_rachunek_18);
            produkcja_icon_s = widok.FindViewById<ImageView>(Resource.Id.produkcja_icon_s);
            wyprodukowany_icon_s = widok.FindViewById<ImageView>(Resource.Id.wyprodukowany_icon_s);
            do_odbioru_icon_s = widok.FindViewById<ImageView>(Resource.Id.do_odbioru_icon_s);
            zatwierdzony_do_odbioru_icon_s = widok.FindViewById<ImageView>(Resource.Id.zatwierdzony_do_odbioru_icon_s);
            wydany_icon_s = widok.FindViewById<ImageView>(Resource.Id.wydany_icon_s);
            delete_icons_s = widok.FindViewById<ImageView>(Resource.Id.delete_icons_s);
            IkonaWydrukowany = widok.FindViewById<ImageView>(Resource.Id.IkonaWydrukowany);

            SwitchCompat_CzyPokazywacTylkoZmienione = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyPokazywacTylkoZmienione);
            SwitchCompat_CzyPokazywacZawartoscSkladnika = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyPokazywacZawartoscSkladnika);
            SwitchCompat_CzyPokazywacGarmazerke = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyPokazywacGarmazerke);
            SwitchCompat_CzyLiczycRachunki = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyLiczycRachunki);
            SwitchCompat_CzyPotwierdzenieZatwierdzenia = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyPotwierdzenieZatwierdzenia);
            SwitchCompat_CzyWyjaczycDzwiek = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyWyjaczycDzwiek);
            SwitchCompat_CzyWysylacWiadomoscDoKelnera = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyWysylacWiadomoscDoKelnera);
            SwitchCompat_CzyPokazywacPinezke = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyPokazywacPinezke);
            SwitchCompat_CzyPokazywacZegar = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyPokazywacZegar);
            SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc);
            SwitchCompat_CzyNoweRachunkiZLewej = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyNoweRachunkiZLewej);
            SwitchCompat_CzyZaznaczacCalaKolejnosc = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyZaznaczacCalaKolejnosc);
            SwitchCompat_CzyPokazywacInne = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyPokazywacInne);
            SwitchCompat_CzyPokazywacNaStolik = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyPokazywacNaStolik);
            SwitchCompat_CzyPokazywacNaWynos = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyPokazywacNaWynos);
            SwitchCompat_CzyPokazywacZDostawa = widok.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyPokazywacZDostawa);

            // ListaTextView holds the rows TextViewClick highlights and OnFocusChange matches to a
            // field by Tag; ListatViewEdit the fields a switch or a dialog takes the focus from.
            ListaTextView = new List<AppCompatTextView> { textView_KonfiguracjaJezyk, textView_KonfiguracjaRodzajSystemu, textView_KonfiguracjaSerwer, textView_Dzwiek,
                textView_Dzwiek2, textView_Dzwiek3, textView_Drukarka, textView_KonfiguracjaIloscMiejscPoPrzecinku, textView_KonfiguracjaRodzajWagi, textView_CzyWagaPodlacznona,
                textView_ZmianaPoCzasie1, textView_ZycieRachunku, textView_NazwaWielkoscRachunku, textView_SekundyDoOdswierzeniaRachunkow, textView_WielkoscMenuDolnego,
                textView_PoJakimCzasieLinijkaJakoDobonowana };
            // From here only these five fields report through FocusChange; the connection dialog's
            // fields are subscribed when that dialog opens.
            ListatViewEdit = new List<View> { textView_CzyWagaPodlacznonaEdit, textView_NazwaWielkoscRachunkuEdit, textView_SekundyDoOdswierzeniaRachunkowEdit,
                textView_WielkoscMenuDolnegoEdit, EditText_PoJakimCzasieLinijkaJakoDobonowana };
            // Each call of ZnajdzObiekty builds new lists and subscribes the newly found fields,
            // so each view gets the handler once.
            ListatViewEdit.ForEach(X => X.FocusChange += FocusChange);
        }

        /// <summary>
        /// Each row's Tag is its Polish name, the case TextViewClick and ZapiszLinijkeEditText
        /// switch on, and a number field takes the Tag of its row; the text is translated.
        /// </summary>
        public override void WpiszNazwy()
        {
            // The pairs are typed (TextView, string) so rows and switches share one loop; the
            // first item is the page title, which gets a Tag too.
            foreach (var (Widok, Nazwa) in new (TextView, string)[] {
                (textView_NazwaKonfiguracjaSystemu, "Konfiguracja Systemu"), (textView_KonfiguracjaJezyk, "Język"), (textView_KonfiguracjaRodzajSystemu, "Rodzaj systemu"),
                (textView_KonfiguracjaSerwer, "Konfiguracja - serwer"), (textView_Dzwiek, "Wybierz dźwięk - nowy rachunek"), (textView_Dzwiek2, "Wybierz dźwięk - nowa pozycja"),
                (textView_Dzwiek3, "Wybierz dźwięk - storno"), (textView_Drukarka, "Wybrana drukarka"), (textView_KonfiguracjaIloscMiejscPoPrzecinku, "Ilość miejsc po przecinku"),
                (textView_KonfiguracjaRodzajWagi, "Rodzaj wagi"), (textView_CzyWagaPodlacznona, "Konfiguracja Wagi"), (textView_ZmianaPoCzasie1, "Zmiana kolorów i sortowanie"),
                (textView_ZycieRachunku, "Zmiana statusów linijek"), (textView_NazwaWielkoscRachunku, "Wielkość rachunku"),
                (textView_SekundyDoOdswierzeniaRachunkow, "Sekundy po kliknięciu"), (textView_WielkoscMenuDolnego, "Wielkość menu dolnego"),
                (textView_PoJakimCzasieLinijkaJakoDobonowana, "Czas dobonowania linijki (min)"),
                (SwitchCompat_CzyPokazywacTylkoZmienione, "Czy pokazywać tylko zmienione składniki?"), (SwitchCompat_CzyPokazywacZawartoscSkladnika, "Czy pokazywać zawartość w składnikach?"),
                (SwitchCompat_CzyPokazywacGarmazerke, "Czy pokazywać garmażerkę?"), (SwitchCompat_CzyLiczycRachunki, "Pokaż liczniki rachunków"),
                (SwitchCompat_CzyPotwierdzenieZatwierdzenia, "Czy potwierdzać zatwierdzenie?"), (SwitchCompat_CzyWyjaczycDzwiek, "Wyłącz dźwięk"),
                (SwitchCompat_CzyWysylacWiadomoscDoKelnera, "Czy wiadomość do kelnera?"), (SwitchCompat_CzyPokazywacPinezke, "Włącz przypinanie"),
                (SwitchCompat_CzyPokazywacZegar, "Czy pokazywać zegar"), (SwitchCompat_CzySumaLinijekBezDzieleniaNaKolejnosc, "Suma bez kolejności"),
                (SwitchCompat_CzyNoweRachunkiZLewej, "Nowe rachunki na początku listy"), (SwitchCompat_CzyZaznaczacCalaKolejnosc, "Czy zaznaczac całą kolejność"),
                (SwitchCompat_CzyPokazywacInne, "Czy pokazywać pozostałe"), (SwitchCompat_CzyPokazywacNaStolik, "Czy pokazywać na stolik ?"),
                (SwitchCompat_CzyPokazywacNaWynos, "Czy pokazywać na wynos ?"), (SwitchCompat_CzyPokazywacZDostawa, "Czy pokazywać z dostawą ?") })
            {
                // The Polish name is both the translation key and the Tag, so handlers match the
                // same Tag in every language.
                Widok.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(Nazwa);
                Widok.Tag = Nazwa;
            }
            // Replaces the Tag the loop gave, so this row's Tag no longer equals the name its text
            // came from; code that switches on it must use the value with the trailing 1.
            textView_ZmianaPoCzasie1.Tag = "Zmiana kolorów i sortowanie1";
            // These copies must follow the loop, which is where the rows get the Tags being
            // copied.
            textView_CzyWagaPodlacznonaEdit.Tag = textView_CzyWagaPodlacznona.Tag;
            textView_NazwaWielkoscRachunkuEdit.Tag = textView_NazwaWielkoscRachunku.Tag;
            textView_SekundyDoOdswierzeniaRachunkowEdit.Tag = textView_SekundyDoOdswierzeniaRachunkow.Tag;
            textView_WielkoscMenuDolnegoEdit.Tag = textView_WielkoscMenuDolnego.Tag;
            EditText_PoJakimCzasieLinijkaJakoDobonowana.Tag = textView_PoJakimCzasieLinijkaJakoDobonowana.Tag;
        }

        /// <summary>
        /// The choices of question 3 (decimal places, read back as a number from 0 to 3) or 4
        /// (scale type, read back by its name, "Brak" for none).
        /// </summary>
        private List<string> ListaPrzetlumaczona(bool czyRodzajWagi) =>
            (czyRodzajWagi ? new[] { "Brak", "CAS", "RADWAG", "FAWAGWS1", "DIGI", "Ręcznie" } : new[] { "0", "1", "2", "3" })
            .Select(NazwyZTlumaczeniem.NazwaPoTlumaczeniu).ToList();

        /// <summary>
        /// The connection settings: each field is saved under its Tag when it loses focus, so the
        /// test button first takes the focus away and then tests what is saved.
        /// </summary>
        private void WywolajMenuPolaczenieZBaza()
        {
            // Inflated with no parent because the AlertDialog below supplies the container through
            // SetView.
            View Okno = ((LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.DialogPolaczenieZBaza, null);
            // Each entry holds the label id, the edit id, the Polish name used as translation key
            // and Tag, and the configuration key whose stored text fills the field. Example: the
            // Serwer field shows the value stored under EnumDefinicjaLinijkiKonfiguracji.Serwer.
            var Pola = new (int Etykieta, int Pole, string Nazwa, EnumDefinicjaLinijkiKonfiguracji Klucz)[] {
                (Resource.Id.textView_PolaczenieSerwer, Resource.Id.editText_PolaczenieSerwer, "Serwer", EnumDefinicjaLinijkiKonfiguracji.Serwer),
                (Resource.Id.textView_PolaczenieBazaDanych, Resource.Id.editText_PolaczenieBazaDanych, "Baza danych", EnumDefinicjaLinijkiKonfiguracji.BazaDanych),
                (Resource.Id.textView_PolaczenieUzytkownik, Resource.Id.editText_PolaczenieUzytkownik, "Użytkownik", EnumDefinicjaLinijkiKonfiguracji.User),
                (Resource.Id.textView_PolaczenieHaslo, Resource.Id.editText_PolaczenieHaslo, "Hasło", EnumDefinicjaLinijkiKonfiguracji.Haslo),
                (Resource.Id.textView_PolaczeniePSZ, Resource.Id.editText_PolaczeniePSZ, "PSZ", EnumDefinicjaLinijkiKonfiguracji.NazwaPSZ),
                (Resource.Id.textView_PolaczenieNumerStanowiska, Resource.Id.editText_PolaczenieNumerStanowiska, "Numer stanowiska", EnumDefinicjaLinijkiKonfiguracji.NumerStanowiska),
                (Resource.Id.textView_PolaczenieSkrotOperatora, Resource.Id.editText_PolaczenieSkrotOperatora, "Skrót operatora", EnumDefinicjaLinijkiKonfiguracji.SkrotOperatora) };
            // Collected so that the test button can clear focus from all seven fields before
            // testing.
            List<AppCompatEditText> Edycje = new List<AppCompatEditText>();
            // The rows of a dialog opened before are dropped, so each Tag matches one row.
            ListaTextView.RemoveAll(X => Pola.Any(P => P.Nazwa == X.Tag.ToString()));
            // Each pass registers the label in ListaTextView and subscribes the field to
            // FocusChange, both carrying the same Tag, so the focus handler can pair the field
            // with its label.
            foreach (var (Etykieta, Pole, Nazwa, Klucz) in Pola)
            {
                // Looked up in Okno, the dialog's own view, not in widok, since these controls
                // exist only in the dialog layout.
                AppCompatTextView Wiersz = Okno.FindViewById<AppCompatTextView>(Etykieta);
                Wiersz.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(Nazwa);
                // The label text is translated, while the Tag keeps the Polish name, as in
                // WpiszNazwy.
                Wiersz.Tag = Nazwa;
                ListaTextView.Add(Wiersz);
                AppCompatEditText Edycja = Okno.FindViewById<AppCompatEditText>(Pole);
                // Read fresh from the saved configuration, as a string, each time the dialog
                // opens.
                Edycja.Text = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.PobierzLinijkeKonfiguracji<string>(Klucz);
                Edycja.Tag = Nazwa;
                // Subscribed once per opening; every opening inflates new views, so no field
                // carries the handler twice.
                Edycja.FocusChange += FocusChange;
                Edycje.Add(Edycja);
            }
            AppCompatButton Test = Okno.FindViewById<AppCompatButton>(Resource.Id.button_TestPolaczenia);
            Test.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Sprawdź połączenie");
            // Click handlers run in subscription order. ClearFocus on the focused field therefore
            // raises its FocusChange, and with it the save, before TestButtonClick reads the
            // settings.
            Test.Click += (sender, e) => Edycje.ForEach(X => X.ClearFocus());
            Test.Click += TestButtonClick;

            // The title is the same Polish name as the Tag of the server row, passed through
            // translation.
            DialogPolaczenieZBaza = new Android.App.AlertDialog.Builder(Activity).SetTitle(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Konfiguracja - serwer")).SetView(Okno).Create();
            // Back or a tap outside cancels the dialog and calls this fragment's OnCancel;
            // dismissing without cancelling does not.
            DialogPolaczenieZBaza.SetOnCancelListener(this);
            // Show comes last, after every field, handler and the cancel listener is in place.
            DialogPolaczenieZBaza.Show();
        }

        /// <summary>
        /// The line states this KDS handles: each row toggles its Tag between "1" and "0"
        /// (KlikniecieWBelkeStanuRachunku) and OnCancel saves them by their position: states 4 to
        /// 9, deleting, state 3.
        /// </summary>
        private void WywolajMenuZycieRachunku()
        {
            // Each opening inflates a new view, so rows start from Biezace every time, not from
            // the previous opening.
            View Okno = ((LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.DialogZycieRachunku, null);
            // Eight rows in a fixed order, which Nazwy and the string "456789 3" follow index for
            // index.
            int[] Wiersze = { Resource.Id.textView_StanLinijki1, Resource.Id.textView_StanLinijki2, Resource.Id.textView_StanLinijki3, Resource.Id.textView_StanLinijki4,
                Resource.Id.textView_StanLinijki5, Resource.Id.textView_StanLinijki6, Resource.Id.textView_StanLinijki7, Resource.Id.textView_StanLinijki8 };
            string[] Nazwy = { "Wydruk", "W produkcji", "Wyprodukowane", "Do odbioru", "Zatwierdzone do odbioru", "Wydane", "Usunięte", "Zamówione" };
            // Emptied first so the list holds only this opening's rows, in the order OnCancel
            // reads them.
            ListaTVZycieRachunku.Clear();
            for (int i = 0; i < Wiersze.Length; i++)
            {
                AppCompatTextView Wiersz = Okno.FindViewById<AppCompatTextView>(Wiersze[i]);
                // Row i stands for the character at position i in "456789 3": i=0 is state 4, i=5
                // is state 9 and i=7 is state 3, while i=6 is the space and uses CzyMozeUsuwac
                // instead. With KonfiguracjaTypowLinijek "3,9", only rows 5 and 7 start chosen,
                // plus row 6 when deleting is allowed.
                bool CzyWybrany = i == 6 ? Biezace.CzyMozeUsuwac : Biezace.KonfiguracjaTypowLinijek.Contains("456789 3"[i]);
                Wiersz.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(Nazwy[i]);
                // The choice lives in Tag as "1" or "0" until OnCancel reads it.
                Wiersz.Tag = CzyWybrany ? "1" : "0";
                // Chosen rows get the hover colours, and the others the application background and
                // menu text colour.
                Wiersz.BackgroundTintList = CzyWybrany ? Pomocnicza.KolorHoveru : Pomocnicza.KolorTlaAplikacji;
                Wiersz.SetTextColor(CzyWybrany ? Pomocnicza.KolorNapisuHoveru : Pomocnicza.KolorFontuMenuDolnego);
                // Subscribed on fresh views at each opening, so a row never has the handler twice.
                Wiersz.Click += KlikniecieWBelkeStanuRachunku;
                ListaTVZycieRachunku.Add(Wiersz);
            }
            // The switch gets the stored value before its handler is attached, so loading it
            // writes nothing back.
            SwitchCompat PoKolei = Okno.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyZmianaTypowPoKolei);
            PoKolei.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Czy przełączać po kolei");
            PoKolei.Checked = Biezace.CzyZmianaTypowOperacjiPoKolei;
            // Unlike the rows, this switch writes to Biezace at once, not when the dialog closes.
            PoKolei.CheckedChange += (sender, e) => Biezace.CzyZmianaTypowOperacjiPoKolei = e.IsChecked;

            // Dialog is overwritten on each opening and refers to the latest one.
            Dialog = new Android.App.AlertDialog.Builder(Activity).SetTitle(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("Zmiana statusów linijek")).SetView(Okno).Create();
            Dialog.SetOnCancelListener(this);
            Dialog.Show();
        }

        public void ShowColorSettingsDialog()
        {
            // Listener is this fragment, so OnColorSelected here is called back;
            // ChildFragmentManager ties the dialog to this fragment rather than to the activity.
            MenuKoloryISortowanie = new ColorSettingsDialogFragment { Listener = this };
            MenuKoloryISortowanie.Show(ChildFragmentManager, "ColorSettingsDialogFragment");
        }

        /// <summary>
        /// The colour dialog has closed, saved (1) or not (2): its row loses the highlight, as
        /// OnCancel does for the other dialogs.
        /// </summary>
        public void OnColorSelected(int selectedColor)
        {
            // Both outcomes get the same reset: the background and text go back to the colours of
            // an unchosen row in the line states dialog.
            textView_ZmianaPoCzasie1.BackgroundTintList = Pomocnicza.KolorTlaAplikacji;
            textView_ZmianaPoCzasie1.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            // CompoundDrawableTintList recolours the compound icons of the row with the spinner
            // icon colour.
            textView_ZmianaPoCzasie1.CompoundDrawableTintList = Pomocnicza.KolorIkonySpinnera;
        }
    }
}
