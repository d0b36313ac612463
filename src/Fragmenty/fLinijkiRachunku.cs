/*
 * Lets the user lay out the bill-line template on a four-column grid of places loaded from the
 * preferences singleton. One button is made per NazwyPol entry, and a click selects it as
 * buttonPomocniczy. A tap on an empty place then opens FontConfigFragment, and
 * OnFontConfigSubmitted writes the field and its font into that place of DoWyslania before
 * ObiektAdaptera.ZmienDane redraws the grid. DoWyslania is the same list the adapter was built
 * with, so every edit changes shared entries in place, and saving and preview both go through the
 * adapter.
 */
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using SelteNex.Pomocnicze;

namespace SelteNex.Fragmenty
{
    /// <summary>
    /// Edytor schematu linijki rachunku (tag "RACHUNEKLISTAEDYCJA"), bliźniak fRachunek: przycisk wybiera pole, dotknięcie
    /// pustego miejsca pyta o czcionkę (FontConfigFragment) i wstawia tam pole, dotknięcie zajętego je czyści.
    /// CzySaZmiany trwa do udanego Zapisz.
    /// </summary>
    public class fLinijkiRachunku : FragmentBazowy, FontConfigFragment.IFontConfigListener, IDisposable
    {
        /// <summary>
        /// Only fields listed here get a button and so can be placed; each key's ToString becomes
        /// the button Tag, which OnFontConfigSubmitted parses back with Enum.Parse.
        /// </summary>
        private static readonly Dictionary<EnumPozycjeLinijekRachunku, string> NazwyPol = new()
        {
            [EnumPozycjeLinijekRachunku.NazwaArtykulu] = NazwyZTlumaczeniem.NazwaNazwaArtykulu,
            [EnumPozycjeLinijekRachunku.Rozmiar] = NazwyZTlumaczeniem.NazwaRozmiar,
            [EnumPozycjeLinijekRachunku.Ilosc] = NazwyZTlumaczeniem.NazwaIlosc,
            [EnumPozycjeLinijekRachunku.Wartosc] = NazwyZTlumaczeniem.NazwaWartosc,
            [EnumPozycjeLinijekRachunku.CenaBrutto] = NazwyZTlumaczeniem.NazwaCenaBrutto,
            [EnumPozycjeLinijekRachunku.Zawartosc] = NazwyZTlumaczeniem.NazwaZawartosc,
            [EnumPozycjeLinijekRachunku.JMS] = NazwyZTlumaczeniem.NazwaJMS,
            [EnumPozycjeLinijekRachunku.Opis] = NazwyZTlumaczeniem.NazwaOpisStorna,
            [EnumPozycjeLinijekRachunku.InformacjeDlaKuchni] = NazwyZTlumaczeniem.NazwaInformacjeDlaKuchni,
            [EnumPozycjeLinijekRachunku.NazwaReceptury] = NazwyZTlumaczeniem.NazwaReceptury,
            [EnumPozycjeLinijekRachunku.KolejnoscPodawania] = NazwyZTlumaczeniem.NazwaKolejnoscPodawania,
            [EnumPozycjeLinijekRachunku.NumerPozycji] = NazwyZTlumaczeniem.NazwaNumerPozycji,
            [EnumPozycjeLinijekRachunku.NumerGoscia] = NazwyZTlumaczeniem.NazwaNumerGoscia,
            [EnumPozycjeLinijekRachunku.IloscTalerzy] = NazwyZTlumaczeniem.NazwaIloscTalerzy,
            [EnumPozycjeLinijekRachunku.NaIleDzielonaPizza] = NazwyZTlumaczeniem.NazwaNaIleDzielonaPizza,
            [EnumPozycjeLinijekRachunku.NaIleKrojonaPizza] = NazwyZTlumaczeniem.NazwaNaIleKrojonaPizza,
            [EnumPozycjeLinijekRachunku.CzasWykonania] = NazwyZTlumaczeniem.NazwaCzasWykonania,
            [EnumPozycjeLinijekRachunku.DataZamowienia] = NazwyZTlumaczeniem.NazwaDataZamowienia,
            [EnumPozycjeLinijekRachunku.DataPrzygotowania] = NazwyZTlumaczeniem.NazwaDataPrzygotowania,
            [EnumPozycjeLinijekRachunku.DataStorna] = NazwyZTlumaczeniem.NazwaDataStorna,
            [EnumPozycjeLinijekRachunku.DLSOPIS] = NazwyZTlumaczeniem.NazwaDLSOPIS,
            [EnumPozycjeLinijekRachunku.DLTOpis] = NazwyZTlumaczeniem.NazwaDLTOpis,
            [EnumPozycjeLinijekRachunku.NazwiskoImie] = NazwyZTlumaczeniem.NazwaNazwiskoImie,
        };

        /// <summary>
        /// Set by selecting a button, clearing a place or opening the font dialog; only a Zapisz
        /// that completes without an exception sets it back to false.
        /// </summary>
        public bool CzySaZmiany = false;
        public AdapterRachunek ObiektAdaptera = null;
        /// <summary>
        /// Replaced in ZnajdzObiekty by the saved template and handed to the adapter, so later
        /// edits change the adapter's own entries.
        /// </summary>
        private List<KonfiguracjaLinijkiRachunku> DoWyslania = new List<KonfiguracjaLinijkiRachunku>();
        private readonly List<AppCompatButton> Przyciski = new List<AppCompatButton>();
        /// <summary>
        /// The currently selected field button, or null when none is chosen; placing a field needs
        /// it, and a successful placement clears it.
        /// </summary>
        private AppCompatButton buttonPomocniczy;
        View Widok;

        /// <summary>
        /// ZnajdzObiekty must run first, because it fills Przyciski and creates ObiektAdaptera,
        /// which Pokoloruj and PodepnijZdarzenia then iterate and subscribe to.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Widok = inflater.Inflate(Resource.Layout.fragment_edycja_linijek_rachunku, container, false);
            ZnajdzObiekty();
            Pokoloruj();
            PodepnijZdarzenia();
            return Widok;
        }

        public override void ZnajdzObiekty()
        {
            var Siatka = Widok.FindViewById<RecyclerView>(Resource.Id.p_RecyclerView);
            Siatka.SetLayoutManager(new GridLayoutManager(Activity, 4));
            DoWyslania = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Lista_SchematLinijekRachunku();
            Siatka.SetAdapter(ObiektAdaptera = new AdapterRachunek(DoWyslania, this, Activity));
            var Pola = Widok.FindViewById<ViewGroup>(Resource.Id.linearLayoutPolaLinijki);
            foreach (var (Definicja, Nazwa) in NazwyPol)
            {
                // The button shows the translated name, and its Tag keeps the enum name so the
                // choice can be recovered later.
                var Przycisk = new AppCompatButton(Activity) { Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(Nazwa), Tag = Definicja.ToString() };
                Przyciski.Add(Przycisk);
                Pola.AddView(Przycisk);
            }
        }

        /// <summary>
        /// Starts every field button in the unselected colours.
        /// </summary>
        public override void Pokoloruj() => Przyciski.ForEach(X => Podswietl(X, false));

        public override void PodepnijZdarzenia()
        {
            Przyciski.ForEach(X => X.Click += ButtonClick);
            ObiektAdaptera.KlikniecieWObiekt += ObiektAdaptera_KlikniecieWObiekt;
        }

        private static void Podswietl(AppCompatButton Przycisk, bool Wybrany)
        {
            Przycisk.BackgroundTintList = Wybrany ? Pomocnicza.KolorHoveru : Pomocnicza.KolorMenu;
            Przycisk.SetTextColor(Wybrany ? Pomocnicza.KolorNapisuHoveru : Pomocnicza.KolorFontuMenuDolnego);
        }

        /// <summary>
        /// Jak w fRachunek: wybór pola działa tylko w ConfigAcivity bez zaznaczonego przycisku menu dolnego.
        /// </summary>
        private void ButtonClick(object sender, EventArgs e)
        {
            // Clicks are ignored unless the host is a ConfigAcivity whose ZaznaczonyPrzycisk is
            // null, so nothing gets selected otherwise.
            if (Activity is not ConfigAcivity { ZaznaczonyPrzycisk: null })
                return;
            // Only one button stays highlighted, because the previous selection is unlit before
            // the new one is lit.
            if (buttonPomocniczy != null)
                Podswietl(buttonPomocniczy, false);
            Podswietl(buttonPomocniczy = (AppCompatButton)sender, true);
            CzySaZmiany = true;
        }

        private void ObiektAdaptera_KlikniecieWObiekt(object sender, EventArgs e)
        {
            // Matches the tapped view's Tag text against each place's PozycjaLinijki, e.g. a tag
            // "3" finds the place with PozycjaLinijki 3; a null or unmatched tag ends here.
            var Miejsce = DoWyslania.FirstOrDefault(X => X.PozycjaLinijki.ToString() == ((View)sender).Tag?.ToString());
            if (Miejsce == null)
                return;
            // An occupied place is cleared to Brak on a tap whether or not a field is selected,
            // and no dialog opens.
            if (Miejsce.DefinicjaLinijki != EnumPozycjeLinijekRachunku.Brak)
            {
                Miejsce.DefinicjaLinijki = EnumPozycjeLinijekRachunku.Brak;
                CzySaZmiany = true;
                ObiektAdaptera.ZmienDane(DoWyslania);
                return;
            }
            // An empty place with no field selected does nothing.
            if (buttonPomocniczy == null)
                return;
            // Marked before the dialog answers, so the flag stays true even if no size is ever
            // submitted.
            CzySaZmiany = true;
            // Show commits this transaction; because it is on the back stack, Back removes the
            // dialog.
            var Transakcja = ParentFragmentManager.BeginTransaction().AddToBackStack(null);
            var Dialog = FontConfigFragment.NewInstance(Miejsce.PozycjaLinijki, NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaFontDla) + " " + buttonPomocniczy.Text);
            // The dialog reports back through OnFontConfigSubmitted with the place's
            // PozycjaLinijki as position.
            Dialog.Listener = this;
            Dialog.Show(Transakcja, "FontConfigDialog");
        }

        /// <summary>
        /// Wstawia wybrane pole z przykładowym tekstem i czcionką do miejsca position; bez miejsca, wybranego pola
        /// albo z ujemną wielkością nic nie zmienia.
        /// </summary>
        public void OnFontConfigSubmitted(int position, int size, bool bold, bool underline, bool kursywa)
        {
            // position is the PozycjaLinijki the dialog was opened with; no match, no selection or
            // a negative size leaves everything as it was.
            var Miejsce = DoWyslania.FirstOrDefault(X => X.PozycjaLinijki == position);
            if (Miejsce == null || buttonPomocniczy == null || size < 0)
                return;
            // Only the definition and sample text are taken from the default line for the chosen
            // field and place; the font comes from the dialog's values.
            var Wzor = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.StworzDomyslnaLinijkeRachunku(Enum.Parse<EnumPozycjeLinijekRachunku>(buttonPomocniczy.Tag.ToString()), Miejsce.PozycjaLinijki);
            (Miejsce.DefinicjaLinijki, Miejsce.TekstWyswietlany) = (Wzor.DefinicjaLinijki, Wzor.TekstWyswietlany);
            (Miejsce.WielkoscCzcionki, Miejsce.CzyPogrubienie, Miejsce.CzyPodkreslenie, Miejsce.CzyKursywa) = (size, bold, underline, kursywa);
            // Deselecting here means the next placement needs a fresh button click.
            Podswietl(buttonPomocniczy, false);
            buttonPomocniczy = null;
            CzySaZmiany = true;
            ObiektAdaptera.ZmienDane(DoWyslania);
        }

        public void Zapisz()
        {
            try
            {
                // If the adapter's save throws, the toast and the flag reset are skipped and
                // CzySaZmiany stays true.
                ObiektAdaptera?.Zapisz();
                Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaZapisanoWygladLinijekRachunku), Activity);
                CzySaZmiany = false;
            }
            catch (Exception ex)
            {
                // Logging has its own empty catch, so Zapisz never lets an exception out.
                try { ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG { Kontent = "Błąd w fLinijkiRachunku.Zapisz" }, ex, "fLinijkiRachunku.Zapisz()"); } catch { }
            }
        }

        /// <summary>
        /// Preview is left to the adapter and does nothing while there is no adapter.
        /// </summary>
        public void Podejrzyj() => ObiektAdaptera?.Podejrzyj();

        public new void Dispose()
        {
            base.Dispose();
        }
    }
}
