/*
 * Starts the app and runs the kitchen screen. OnCreate loads the stored settings and theme colors,
 * then asks Watek to start. When Watek cannot start, a configuration import activity runs first,
 * and its result decides between showing the screen and closing. PokazRachunki builds the bill
 * cards, the sums list and the bottom menu, whose buttons are routed by their Tag to the actions
 * here. Data reaches the screen through ReakcjaNaAktualizacjeDanych, which redraws on the UI
 * thread and drops selections of lines no longer shown. The actions change lines through
 * OperacjeKDS and Biezace and, where needed, ask Watek to read again at once.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using KDS_Android;
using SelteNex.AdapteryRecyclerView;
using SelteNex.Enumeratory;
using SelteNex.Fragmenty;
using SelteNex.Listeners;
using SelteNex.Pomocnicze;
using SelteNex.ViewHolders;
using SelteNex.Waga;

namespace SelteNex
{
    /// <summary>
    /// Start aplikacji i ekran główny (Biezace.EkranGlowny): ustawienia i kolory motywu, import
    /// konfiguracji z bazy, gdy brak serwera, bazy lub PSZ, potem karty rachunków odświeżane przez Watek.
    /// </summary>
    [Activity(Label = "KDS", MainLauncher = true, Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorLandscape)]
    public partial class MainActivity : AppCompatActivity, PinEntryFragment.IPinEntryListener
    {
        /// <summary>
        /// Request code for the import activity. OnActivityResult does not compare it, so every
        /// result is treated as the import's.
        /// </summary>
        private const int KodImportuKonfiguracji = 1;
        /// <summary>
        /// Created in PokazRachunki and null until then, which KartyRachunkow tolerates.
        /// </summary>
        private AdapterListy<Rachunek, ViewHolderRachunekGlowny> AdapterRachunkow;
        private RecyclerView ListaRachunkow;
        private LinearLayoutManager UkladRachunkow;
        private TextView Komunikat;
        private Button PrzyciskWykonane;

        public AdapterListy<KeyValuePair<string, decimal>, ViewHolderSumy> ObiektAdapteraSuma { get; private set; }
        /// <summary>
        /// These are the cards currently bound in the adapter. The sequence is empty before
        /// PokazRachunki has run, because the adapter is still null then.
        /// </summary>
        public IEnumerable<ViewHolderRachunekGlowny> KartyRachunkow => AdapterRachunkow?.Widoczne ?? Enumerable.Empty<ViewHolderRachunekGlowny>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Settings and theme colors are loaded before any view exists, so PokazRachunki finds
            // the colors already set.
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.KonfiguracjaNaStart();
            Pomocnicza.PrzypiszNoweKolory();
            // When Start returns false, the import activity runs and OnActivityResult either shows
            // the screen or finishes.
            if (Watek.Singleton.Start())
                PokazRachunki();
            else
                StartActivityForResult(new Intent(this, typeof(ReadConfigFromDbActivity)), KodImportuKonfiguracji);
        }

        /// <summary>
        /// Po imporcie konfiguracji ekran główny; anulowany import kończy aplikację.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only Result.Ok shows the screen; any other result, including backing out of the
            // import, finishes the activity.
            if (resultCode == Result.Ok)
                PokazRachunki();
            else
                Finish();
        }

        private void PokazRachunki()
        {
            SetContentView(Resource.Layout.ekran_glowny);
            FindViewById<View>(Resource.Id.ekranGlowny).SetBackgroundColor(Pomocnicza.KolorTlaCalosci);
            Komunikat = FindViewById<TextView>(Resource.Id.textViewKomunikat);

            ListaRachunkow = FindViewById<RecyclerView>(Resource.Id.recyclerViewRachunki);
            // Each card is bound by ViewHolderRachunekGlowny.Pokaz with its Rachunek.
            AdapterRachunkow = new(Resource.Layout.rachunek_glowny, V => new ViewHolderRachunekGlowny(V), (H, R) => H.Pokaz(R));
            // The layout is horizontal, so bills run left to right and Przewin moves along this
            // axis.
            ListaRachunkow.SetLayoutManager(UkladRachunkow = new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));
            ListaRachunkow.SetAdapter(AdapterRachunkow);
            ListaRachunkow.AddOnScrollListener(new CustomScrollListener());

            var ListaSum = FindViewById<RecyclerView>(Resource.Id.recyclerViewSuma);
            ObiektAdapteraSuma = new(Resource.Layout.linijka_sumy, V => new ViewHolderSumy(V), (H, S) => H.Pokaz(S));
            ListaSum.SetLayoutManager(new LinearLayoutManager(this));
            ListaSum.SetAdapter(ObiektAdapteraSuma);

            // Keys are the Tag strings of the bottom menu buttons. Gora and Dol scroll by the
            // whole item count, which Przewin clamps to the first or last card.
            var Akcje = new Dictionary<string, Action>
            {
                [NazwyZTlumaczeniem.TagZatwierdz] = Zatwierdz,
                [NazwyZTlumaczeniem.TagCofnij] = Cofnij,
                [NazwyZTlumaczeniem.TagReceptura] = PokazRecepture,
                [NazwyZTlumaczeniem.TagWaga] = OdczytajWage,
                [NazwyZTlumaczeniem.TagLewo] = () => Przewin(-1),
                [NazwyZTlumaczeniem.TagPrawo] = () => Przewin(1),
                [NazwyZTlumaczeniem.TagGora] = () => Przewin(-AdapterRachunkow.ItemCount),
                [NazwyZTlumaczeniem.TagDol] = () => Przewin(AdapterRachunkow.ItemCount),
                [NazwyZTlumaczeniem.TagMenu] = () => new PinEntryFragment().Show(SupportFragmentManager, "PIN"),
            };
            var MenuDolne = FindViewById<ViewGroup>(Resource.Id.menuDolne);
            for (int i = 0; i < MenuDolne.ChildCount; i++)
            {
                // Every child of menuDolne must be a TextView with a Tag; the cast and
                // Tag.ToString() throw otherwise.
                var Przycisk = (TextView)MenuDolne.GetChildAt(i);
                Przycisk.BackgroundTintList = Pomocnicza.KolorMenu;
                Przycisk.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
                // A button whose tag has no action still gets the theme colors, but no click
                // handler.
                if (Akcje.TryGetValue(Przycisk.Tag.ToString(), out var Akcja))
                    Przycisk.Click += (s, e) =>
                    {
                        // The click time is recorded before the action runs, for every menu
                        // button.
                        Biezace.ZmienCzasOstatnieKlikniecie();
                        Akcja();
                    };
            }
            PrzyciskWykonane = FindViewById<Button>(Resource.Id.buttonWykonane);
            // Toggles between done and pending lines. StopWaitingFull makes Watek read right away,
            // so the cards switch without waiting.
            PrzyciskWykonane.Click += (s, e) =>
            {
                Biezace.CzyWykonane = !Biezace.CzyWykonane;
                OpiszWykonane();
                Watek.Singleton.StopWaitingFull();
            };
            OpiszWykonane();
            PodepnijGarmazerke();

            // This event is raised outside the UI thread, hence RunOnUiThread. The message stays
            // visible until Odswiez runs while Biezace.CzyAktywnaSesja is true.
            Watek.Singleton.BrakWolnejSesji += (s, e) => RunOnUiThread(() =>
            {
                Komunikat.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaPrzekroczonoIloscKDS);
                Komunikat.Visibility = ViewStates.Visible;
                Odswiez();
            });
            // Set only after the views and adapters above exist, because Odswiez uses them. The
            // StopWaitingFull that follows asks Watek for a read right away.
            Biezace.GlownaAktywnosc = Pomocnicza.MainActivity = this;
            Biezace.EkranGlowny = this;
            Watek.Singleton.StopWaitingFull();
        }

        /// <summary>
        /// Przycisk pokazuje, na co przełącza: linijki wykonane albo do wykonania.
        /// </summary>
        private void OpiszWykonane() => PrzyciskWykonane.Text =
            NazwyZTlumaczeniem.NazwaPoTlumaczeniu(Biezace.CzyWykonane ? NazwyZTlumaczeniem.NazwaDoWykonania : NazwyZTlumaczeniem.NazwaWykonane);

        /// <summary>
        /// WAGA: odczyt wagi skonfigurowanego rodzaju (poza wątkiem UI) wpisany jako ilość zaznaczonych
        /// linijek, gdy wszystkie są artykułami ważonymi; wynik w komunikacie.
        /// </summary>
        private async void OdczytajWage()
        {
            // Collects selected lines, matched by DSL_ID, across the bills that still have lines
            // to hand over.
            var Zaznaczone = Biezace.RachunkiZLinijkamiDoOddania().SelectMany(R => R.Linijki).Where(L => Biezace.CzyListaZaznaczonychZawieraDSLID(L.DSL_ID)).ToList();
            // Only the CAS kind has a reader here; any other RodzajWagi leaves Waga null and ends
            // in the no-scale message.
            WagaBazowa Waga = Biezace.RodzajWagi == EnumRodzajWagi.CAS ? new WagaCOM_CAS() : null;
            // Checks run in order: nothing selected, no scale, then any selected line whose
            // article is not in ListaARTID_Wazone. The first check that holds picks the message.
            if (Zaznaczone.Count == 0 || Waga == null || Zaznaczone.Any(L => !Biezace.ListaARTID_Wazone.Contains(L.DSL_ARTID)))
            {
                Komunikuj(Zaznaczone.Count == 0 ? NazwyZTlumaczeniem.NazwaBrakZaznaczonegoElementu
                    : Waga == null ? NazwyZTlumaczeniem.NazwaBrakPodlaczonejWagi : NazwyZTlumaczeniem.NazwaArtykulNiewazony);
                return;
            }
            // ReadScale runs on a pool thread so the UI does not block. After the await, the
            // method continues on the UI thread it was called from.
            var Odczyt = await Task.Run(Waga.ReadScale);
            // A scale error wins over the value, and a zero reading is reported without writing
            // anything. The write counts as saved only when WykonajOperacjeNaLinijkach returns
            // true and the newest entry of ListaWykonanychOperacji is non-empty. The && keeps
            // Last() from running when the call returns false.
            Komunikuj(Odczyt.ErrorMessage.Length > 0 ? NazwyZTlumaczeniem.NazwaBladOdczytuWagi
                : Odczyt.Result == 0 ? NazwyZTlumaczeniem.NazwaWagaWynikZero
                : OperacjeKDS.WykonajOperacjeNaLinijkach(EnumOperacjeNaLinijce.WpiszWage, Odczyt.Result) && Biezace.ListaWykonanychOperacji.Last().Count > 0
                    ? NazwyZTlumaczeniem.NazwaPomyslnieZapisanoWage : NazwyZTlumaczeniem.NazwaRachunekMozeBycZamkniety);
        }

        /// <summary>
        /// Watek woła to ze swojego wątku, operacje na linijkach z wątku UI; karty rysuje zawsze wątek UI.
        /// </summary>
        public void ReakcjaNaAktualizacjeDanych(bool CzyZWatku)
        {
            // OdswiezGarmazerke runs on the caller's thread; only the card redraw is queued to the
            // UI thread.
            OdswiezGarmazerke();
            RunOnUiThread(Odswiez);
        }

        /// <summary>
        /// Zaznaczenie linijek, których nie ma już na ekranie, przepada.
        /// </summary>
        private void Odswiez()
        {
            if (Biezace.CzyAktywnaSesja)
                Komunikat.Visibility = ViewStates.Gone;
            // Bills are copied and the selection pruned under LockRachunki, so both work from one
            // state of Biezace.Rachunki.
            lock (Biezace.LockRachunki)
            {
                // The adapter gets its own list (ToList), so later changes to Biezace.Rachunki
                // reach it only at the next refresh.
                AdapterRachunkow.ZmienDane(Biezace.Rachunki.ToList());
                var NaEkranie = Biezace.Rachunki.SelectMany(R => R.Linijki).Select(L => L.DSL_ID).ToHashSet();
                lock (Biezace.ListaZaznaczonychIDLinijek)
                    Biezace.ListaZaznaczonychIDLinijek.RemoveAll(X => !NaEkranie.Contains(X));
            }
            // The sums are read outside LockRachunki.
            ObiektAdapteraSuma.ZmienDane(Biezace.ListaSumaPomocnicza());
        }

        /// <summary>
        /// Nazwa is a translation key, not the text that is shown.
        /// </summary>
        private static void Komunikuj(string Nazwa) => Pomocnicza.DisplayToast(NazwyZTlumaczeniem.NazwaPoTlumaczeniu(Nazwa));

        /// <summary>
        /// Zaznaczone linijki przechodzą do następnego stanu, po pytaniu, gdy CzyPotwierdzenieZatwierdzenia.
        /// </summary>
        private void Zatwierdz()
        {
            // With confirmation on, ZmienStatus runs only on Yes; No just closes the dialog.
            if (Biezace.CzyListaZaznaczonychDSLJestPusta())
                Komunikuj(NazwyZTlumaczeniem.NazwaBrakZaznaczonegoElementu);
            else if (Biezace.CzyPotwierdzenieZatwierdzenia)
                new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                    .SetTitle(NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.Potwierdzenie))
                    .SetMessage(NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.CzyJestesPewny))
                    .SetPositiveButton(NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.Tak), (s, e) => ZmienStatus())
                    .SetNegativeButton(NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.Nie), null)
                    .Show();
            else
                ZmienStatus();
        }

        /// <summary>
        /// Wydruk kuchenny idzie przed zmianą stanu, póki linijki są zaznaczone.
        /// </summary>
        private void ZmienStatus()
        {
            // A print error is shown, but the status change below still runs.
            string Blad = OperacjeKDS.DrukujInfoDlaDrukarki();
            if (Blad.Length > 0)
                Pomocnicza.DisplayToast(Blad);
            OperacjeKDS.WykonajOperacjeNaLinijkach(EnumOperacjeNaLinijce.ZmienStatus);
        }

        /// <summary>
        /// Ostatnia operacja cofnięta w bazie; ekran pokaże ją po odczycie, o który Watek jest proszony od razu.
        /// </summary>
        private void Cofnij()
        {
            // When nothing has been recorded, only a message appears and Watek is not asked to
            // read.
            if (Biezace.ListaWykonanychOperacji.Count == 0)
            {
                Komunikuj(NazwyZTlumaczeniem.NazwaBrakOperacjiDoCofniecia);
                return;
            }
            OperacjeKDS.CofnijOperacje();
            Watek.Singleton.StopWaitingFull();
        }

        /// <summary>
        /// Składniki receptury artykułu jednej zaznaczonej linijki.
        /// </summary>
        private void PokazRecepture()
        {
            List<long> Zaznaczone;
            // The selection is copied under its own lock, the same lock Odswiez prunes it under.
            lock (Biezace.ListaZaznaczonychIDLinijek)
                Zaznaczone = Biezace.ListaZaznaczonychIDLinijek.ToList();
            if (Zaznaczone.Count != 1)
            {
                // Two or more selected lines get NazwaKomunikatReceptura instead of a recipe.
                Komunikuj(Zaznaczone.Count == 0 ? NazwyZTlumaczeniem.NazwaBrakZaznaczonegoElementu : NazwyZTlumaczeniem.NazwaKomunikatReceptura);
                return;
            }
            // PobierzRecepture zostawia poprzednią recepturę, gdy artykuł żadnej nie ma.
            Biezace.RecepturaLista = new List<Klasy.Receptura>();
            SQLObiekty.PobierzRecepture(Zaznaczone[0]);
            if (Biezace.RecepturaLista.Count == 0)
            {
                Komunikuj(NazwyZTlumaczeniem.NazwaBrakReceptury);
                return;
            }
            // Each ingredient gets one line: name, two spaces, quantity and unit.
            new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                .SetTitle(NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaReceptury))
                .SetMessage(string.Join("\n", Biezace.RecepturaLista.Select(R => R.ART_Nazwa + "  " + Wyswietlanie.IloscWPostaciString(R.REL_Ilosc) + " " + R.JMZ)))
                .SetPositiveButton(NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaOK), null)
                .Show();
        }

        /// <summary>
        /// O tyle rachunków od pierwszego widocznego, w granicach listy.
        /// </summary>
        private void Przewin(int OIle)
        {
            // Does nothing on an empty list. Example: first visible card 3 of 5, Prawo gives 4;
            // Gora gives 3 - 5 = -2, clamped to 0.
            if (AdapterRachunkow.ItemCount > 0)
                ListaRachunkow.SmoothScrollToPosition(Math.Clamp(UkladRachunkow.FindFirstVisibleItemPosition() + OIle, 0, AdapterRachunkow.ItemCount - 1));
        }

        /// <summary>
        /// Dobry PIN operatora otwiera ustawienia; zły zostawia ekran główny.
        /// </summary>
        public void OnPinEntered(bool isPinOk)
        {
            // Whether the PIN is correct is decided by PinEntryFragment.
            if (isPinOk)
                StartActivity(new Intent(this, typeof(ConfigAcivity)));
            else
                Komunikuj(NazwyZTlumaczeniem.NazwaBledneHaslo);
        }

        /// <summary>
        /// Cancelling leaves the screen as it is.
        /// </summary>
        public void OnPinCancel() { }
    }
}
