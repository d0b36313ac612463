using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using SelteNex.ViewHolders;

namespace SelteNex.Fragmenty
{
    /// <summary>
    /// Siatka miejsc schematu w edytorze (fRachunek: nagłówek, fLinijkiRachunku: linijka). Miejsce pokazuje pole i jego
    /// przykładowy tekst czcionką miejsca; dotknięcie daje KlikniecieWObiekt z P_LinearLayout (Tag: numer miejsca).
    /// </summary>
    public class AdapterRachunek : RecyclerView.Adapter
    {
        private IReadOnlyList<KonfiguracjaPolaRachunku> Lista;
        private readonly Context Kontekst;

        public event EventHandler KlikniecieWObiekt;

        public AdapterRachunek(IReadOnlyList<KonfiguracjaPolaRachunku> Lista, AndroidX.Fragment.App.Fragment Edytor, Context Kontekst)
        {
            this.Lista = Lista;
            this.Kontekst = Kontekst;
        }

        public override int ItemCount => Lista.Count;

        public void ZmienDane(IReadOnlyList<KonfiguracjaPolaRachunku> Nowa)
        {
            Lista = Nowa;
            NotifyDataSetChanged();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var Uchwyt = new ViewHolderRachunek(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.pole_schematu_rachunku, parent, false));
            Uchwyt.P_LinearLayout.Click += (s, e) => KlikniecieWObiekt?.Invoke(s, e);
            return Uchwyt;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var Uchwyt = (ViewHolderRachunek)holder;
            var K = Lista[position];
            Uchwyt.P_LinearLayout.Tag = Pozycja(K).ToString();
            Uchwyt.TekstItemu.Text = Definicja(K).ToString();
            ViewHolderLinijkiRachunku.UstawPole(Uchwyt.TekstItemuPrzyklad, K, Tekst(K));
        }

        /// <summary>
        /// Zapisuje wszystkie miejsca listy (nagłówka albo linijki); karty wczytają schemat od nowa.
        /// </summary>
        public void Zapisz()
        {
            foreach (var K in Lista)
                _ = K is KonfiguracjaRachunku R ? ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.ZapiszSchematRachunku(R)
                    : ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.ZapiszSchematLinijekRachunku((KonfiguracjaLinijkiRachunku)K);
            Biezace.WyczyscListyKonfiguracji();
        }

        /// <summary>
        /// Karta rachunku jak na ekranie głównym (jej układy i pola), z przykładowymi tekstami: edytowana lista
        /// zamiast zapisanej, drugi schemat zapisany.
        /// </summary>
        public void Podejrzyj()
        {
            bool CzyNaglowek = Lista.FirstOrDefault() is KonfiguracjaRachunku;
            var Karta = LayoutInflater.From(Kontekst).Inflate(Resource.Layout.rachunek_glowny, null);
            Wypelnij(Karta, "naglowek", CzyNaglowek ? Lista : Biezace.ListaKonfiguracjiRachunku);
            var Linijka = LayoutInflater.From(Kontekst).Inflate(Resource.Layout.linijka_rachunku, null);
            Wypelnij(Linijka, "pole", CzyNaglowek ? Biezace.ListaKonfiguracjaLinijkiRachunku : Lista);
            ((ViewGroup)Karta).AddView(Linijka);
            new AlertDialog.Builder(Kontekst).SetTitle(NazwyZTlumaczeniem.NazwaPoTlumaczeniu("PODGLĄD")).SetView(Karta).Show();
        }

        private static void Wypelnij(View Widok, string Nazwa, IEnumerable<KonfiguracjaPolaRachunku> Schemat)
        {
            var Pola = ViewHolderLinijkiRachunku.ZnajdzPola(Widok, Nazwa);
            foreach (var K in Schemat.Where(X => Pozycja(X) is >= 1 and <= 12))
                ViewHolderLinijkiRachunku.UstawPole(Pola[Pozycja(K) - 1], K, Tekst(K));
        }

        private static int Pozycja(KonfiguracjaPolaRachunku K) => K is KonfiguracjaRachunku R ? R.PozycjaRachunku : ((KonfiguracjaLinijkiRachunku)K).PozycjaLinijki;

        private static Enum Definicja(KonfiguracjaPolaRachunku K) => K is KonfiguracjaRachunku R ? R.DefinicjaRachunku : ((KonfiguracjaLinijkiRachunku)K).DefinicjaLinijki;

        /// <summary>
        /// Przykładowy tekst miejsca; puste miejsce (Brak) nie ma tekstu i znika, jak na karcie.
        /// </summary>
        private static string Tekst(KonfiguracjaPolaRachunku K) => Convert.ToInt32(Definicja(K)) == 0 ? null : K.TekstWyswietlany;
    }
}
