using AndroidX.RecyclerView.Widget;
using SelteNex.AdapteryRecyclerView;
using SelteNex.PomocniczeKlasy;

namespace SelteNex.ViewHolders
{
    /// <summary>
    /// Karta rachunku na ekranie głównym: 12 miejsc nagłówka według Biezace.ListaKonfiguracjiRachunku,
    /// kolor według wieku (KoloryRachunkow) i lista linijek.
    /// </summary>
    public class ViewHolderRachunekGlowny : RecyclerView.ViewHolder
    {
        private readonly TextView[] Naglowek;

        public ViewHolderRachunekGlowny(View itemView) : base(itemView)
        {
            Naglowek = ViewHolderLinijkiRachunku.ZnajdzPola(itemView, "naglowek");
            var Lista = itemView.FindViewById<RecyclerView>(Resource.Id.recyclerViewLinijki);
            Lista.SetLayoutManager(new LinearLayoutManager(itemView.Context));
            Lista.SetAdapter(Linijki);
        }

        public Rachunek Rachunek { get; private set; }
        public AdapterListy<Linijka, ViewHolderLinijkiRachunku> Linijki { get; } =
            new(Resource.Layout.linijka_rachunku, V => new ViewHolderLinijkiRachunku(V), (H, L) => H.Pokaz(L));

        public void Pokaz(Rachunek R)
        {
            Rachunek = R;
            new KoloryRachunkow().UstawKolorRachunkuFull(R);
            ItemView.BackgroundTintList = R.KolorRachunku;
            UstawNowaWartosc();
        }

        /// <summary>
        /// Nagłówek i linijki od nowa z danych rachunku.
        /// </summary>
        public void UstawNowaWartosc()
        {
            foreach (var K in Biezace.ListaKonfiguracjiRachunku.Where(X => X.PozycjaRachunku is >= 1 and <= 12))
                ViewHolderLinijkiRachunku.UstawPole(Naglowek[K.PozycjaRachunku - 1], K,
                    K.DefinicjaRachunku == EnumPozycjeRachunku.Brak ? null : Rachunek.PobierzNazwePoPozycjiZamowienia(K.DefinicjaRachunku));
            Linijki.ZmienDane(Rachunek.Linijki.ToList());
        }

        /// <summary>
        /// Nowe stany linijek (DSL_ID, stan); linijki, których stan wyszedł poza pokazywane (w toku albo
        /// wykonane, jak BuforRachunkow.DSLDoPokazania), znikają z rachunku.
        /// </summary>
        public void ZmienStatusy(List<KeyValuePair<long, byte>> NoweStany)
        {
            foreach (var (DSL_ID, Stan) in NoweStany)
            {
                var L = Rachunek.Linijki.FirstOrDefault(X => X.DSL_ID == DSL_ID);
                if (L == null) continue;
                L.DSL_DLSID = Stan;
                if (Biezace.CzyWykonane ? Stan < Biezace.MaksymalnyTypLinijki : Stan < Biezace.MinimalnyTypLinijki || Stan >= Biezace.MaksymalnyTypLinijki)
                    Rachunek.Linijki.Remove(L);
            }
            for (int i = 0; i < Rachunek.Linijki.Count; i++) Rachunek.Linijki[i].Pozycja = i;
            UstawNowaWartosc();
        }

        /// <summary>
        /// Nowa ilość (waga) linijki; Suma to nowa wartość rachunku.
        /// </summary>
        public void ZmienWage(long DSL_ID, decimal Waga, out decimal Suma)
        {
            var L = Rachunek.Linijki.FirstOrDefault(X => X.DSL_ID == DSL_ID);
            if (L != null) L.DSL_Ilosc = Waga;
            Suma = Rachunek.DSR_KwotaRachunku = Rachunek.Linijki.Sum(X => X.DSL_Ilosc * X.DSL_CenaSprzedazyBrutto);
        }
    }
}
