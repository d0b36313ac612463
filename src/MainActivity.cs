using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using KDS_Android;
using SelteNex.AdapteryRecyclerView;
using SelteNex.Listeners;
using SelteNex.Pomocnicze;
using SelteNex.ViewHolders;

namespace SelteNex
{
    /// <summary>
    /// Start aplikacji i ekran główny (Biezace.EkranGlowny): ustawienia i kolory motywu, import
    /// konfiguracji z bazy, gdy brak serwera, bazy lub PSZ, potem karty rachunków odświeżane przez Watek.
    /// </summary>
    [Activity(Label = "KDS", MainLauncher = true, Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorLandscape)]
    public partial class MainActivity : AppCompatActivity
    {
        private const int KodImportuKonfiguracji = 1;
        private AdapterListy<Rachunek, ViewHolderRachunekGlowny> AdapterRachunkow;
        private TextView Komunikat;
        private Button PrzyciskWykonane;

        public AdapterListy<KeyValuePair<string, decimal>, ViewHolderSumy> ObiektAdapteraSuma { get; private set; }
        public IEnumerable<ViewHolderRachunekGlowny> KartyRachunkow => AdapterRachunkow?.Widoczne ?? Enumerable.Empty<ViewHolderRachunekGlowny>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.KonfiguracjaNaStart();
            Pomocnicza.PrzypiszNoweKolory();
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

            var ListaRachunkow = FindViewById<RecyclerView>(Resource.Id.recyclerViewRachunki);
            AdapterRachunkow = new(Resource.Layout.rachunek_glowny, V => new ViewHolderRachunekGlowny(V), (H, R) => H.Pokaz(R));
            ListaRachunkow.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));
            ListaRachunkow.SetAdapter(AdapterRachunkow);
            ListaRachunkow.AddOnScrollListener(new CustomScrollListener());

            var ListaSum = FindViewById<RecyclerView>(Resource.Id.recyclerViewSuma);
            ObiektAdapteraSuma = new(Resource.Layout.linijka_sumy, V => new ViewHolderSumy(V), (H, S) => H.Pokaz(S));
            ListaSum.SetLayoutManager(new LinearLayoutManager(this));
            ListaSum.SetAdapter(ObiektAdapteraSuma);

            var MenuDolne = FindViewById<ViewGroup>(Resource.Id.menuDolne);
            for (int i = 0; i < MenuDolne.ChildCount; i++)
            {
                var Przycisk = (TextView)MenuDolne.GetChildAt(i);
                Przycisk.BackgroundTintList = Pomocnicza.KolorMenu;
                Przycisk.SetTextColor(Pomocnicza.KolorFontuMenuDolnego);
            }
            PrzyciskWykonane = FindViewById<Button>(Resource.Id.buttonWykonane);
            PrzyciskWykonane.Click += (s, e) =>
            {
                Biezace.CzyWykonane = !Biezace.CzyWykonane;
                OpiszWykonane();
                Watek.Singleton.StopWaitingFull();
            };
            OpiszWykonane();
            PodepnijGarmazerke();

            Watek.Singleton.BrakWolnejSesji += (s, e) => RunOnUiThread(() =>
            {
                Komunikat.Text = NazwyZTlumaczeniem.NazwaPoTlumaczeniu(NazwyZTlumaczeniem.NazwaPrzekroczonoIloscKDS);
                Komunikat.Visibility = ViewStates.Visible;
                Odswiez();
            });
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
        /// Watek woła to ze swojego wątku, operacje na linijkach z wątku UI; karty rysuje zawsze wątek UI.
        /// </summary>
        public void ReakcjaNaAktualizacjeDanych(bool CzyZWatku)
        {
            OdswiezGarmazerke();
            RunOnUiThread(Odswiez);
        }

        private void Odswiez()
        {
            if (Biezace.CzyAktywnaSesja)
                Komunikat.Visibility = ViewStates.Gone;
            lock (Biezace.LockRachunki)
                AdapterRachunkow.ZmienDane(Biezace.Rachunki.ToList());
            ObiektAdapteraSuma.ZmienDane(Biezace.ListaSumaPomocnicza());
        }
    }
}
