using Android.Graphics;
using Android.Util;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;

namespace SelteNex.ViewHolders
{
    /// <summary>
    /// Linijka na karcie rachunku: wiersz (ConstraintLayout w FrameLayout, jak zakłada PomocStylu) z 12
    /// polami według Biezace.ListaKonfiguracjaLinijkiRachunku i ze składnikami pod nimi.
    /// </summary>
    public class ViewHolderLinijkiRachunku : RecyclerView.ViewHolder
    {
        private readonly TextView[] Pola;

        public ViewHolderLinijkiRachunku(View itemView) : base(itemView)
        {
            Wiersz = itemView.FindViewById<ConstraintLayout>(Resource.Id.constraintLayoutLinijka);
            Pola = ZnajdzPola(itemView, "pole");
            Skladniki = itemView.FindViewById<LinearLayout>(Resource.Id.linearLayoutSkladniki);
            // Wiersze składników nie są klikalne: ich dotknięcie jest dotknięciem linijki.
            itemView.Click += (s, e) =>
            {
                Biezace.ZmienCzasOstatnieKlikniecie();
                if (!Biezace.CzyZaznaczacCalaKolejnosc)
                {
                    UstawZaznaczenie();
                    return;
                }
                // Cała kolejność podawania rachunku przechodzi w stan przeciwny do dotkniętej linijki.
                bool CzyZaznaczona = Biezace.CzyListaZaznaczonychZawieraDSLID(Linijka.DSL_ID);
                foreach (var W in Biezace.PodajViewHolderRachunku(Linijka.DSL_DSRID, out _).Linijki.Widoczne.Where(X => X.Linijka.DSL_KolejnoscPodawania == Linijka.DSL_KolejnoscPodawania
                    && Biezace.CzyListaZaznaczonychZawieraDSLID(X.Linijka.DSL_ID) == CzyZaznaczona).ToList())
                    W.UstawZaznaczenie();
            };
        }

        public Linijka Linijka { get; private set; }
        public ConstraintLayout Wiersz { get; }
        private LinearLayout Skladniki { get; }

        public void Pokaz(Linijka L)
        {
            Linijka = L;
            foreach (var K in Biezace.ListaKonfiguracjaLinijkiRachunku.Where(X => X.PozycjaLinijki is >= 1 and <= 12))
                UstawPole(Pola[K.PozycjaLinijki - 1], K, K.DefinicjaLinijki == EnumPozycjeLinijekRachunku.Brak ? null : L.PobierzNazwePoTAGu(K.DefinicjaLinijki));
            Skladniki.RemoveAllViews();
            foreach (var S in L.Skladniki.Where(X => !Biezace.CzyPokazywacTylkoZmienione || X.DSL_DLTID is EnumRodzajSkladnika.Dodany or EnumRodzajSkladnika.Odjety))
                Skladniki.AddView(WierszSkladnika(S));
            // Wygląd według Biezace.ListaZaznaczonychIDLinijek: stan odwrócony, a PomocStylu przełącza go z powrotem.
            lock (Biezace.ListaZaznaczonychIDLinijek)
            {
                if (Biezace.ListaZaznaczonychIDLinijek.RemoveAll(X => X == L.DSL_ID) == 0)
                    Biezace.ListaZaznaczonychIDLinijek.Add(L.DSL_ID);
                UstawZaznaczenie();
            }
        }

        /// <summary>
        /// Składnik czcionką składników: dodany z "+", odjęty z "-", ilość i nazwa, z CzyPokazywacZawartoscSkladnika także zawartość z jednostką.
        /// </summary>
        private TextView WierszSkladnika(Skladnik S)
        {
            string Zawartosc = Biezace.CzyPokazywacZawartoscSkladnika ? Wyswietlanie.ZawartosWPostaciString(S.DSL_Zawartosc) : "";
            var Pole = new TextView(ItemView.Context)
            {
                Text = (S.DSL_DLTID switch { EnumRodzajSkladnika.Dodany => "+ ", EnumRodzajSkladnika.Odjety => "- ", _ => "" })
                    + Wyswietlanie.IloscWPostaciString(S.DSL_Ilosc) + " x " + S.ART_Nazwa + (Zawartosc == "" ? "" : $" {Zawartosc} {S.JMS}")
            };
            Pole.SetTextSize(ComplexUnitType.Sp, Biezace.WielkoscCzcionkiSkladnikow);
            Pole.SetTypeface(null, (Biezace.CzyPogrubioneSkladniki ? TypefaceStyle.Bold : 0) | (Biezace.CzyKursywaSkladnikow ? TypefaceStyle.Italic : 0));
            return Pole;
        }

        /// <summary>
        /// Przełącza zaznaczenie linijki (PomocStylu): zaznaczona przestaje nią być i odwrotnie.
        /// </summary>
        public void UstawZaznaczenie() => new PomocStylu().NadajStylLinijce(Wiersz, Linijka.DSL_ID, Linijka.Pozycja % 2);

        /// <summary>
        /// Pola o identyfikatorach Nazwa1..Nazwa12 z układu.
        /// </summary>
        internal static TextView[] ZnajdzPola(View Widok, string Nazwa) => Enumerable.Range(1, 12)
            .Select(i => Widok.FindViewById<TextView>(Widok.Context.Resources.GetIdentifier(Nazwa + i, "id", Widok.Context.PackageName))).ToArray();

        /// <summary>
        /// Pole schematu z tekstem i czcionką; bez tekstu (miejsce Brak) pole znika.
        /// </summary>
        internal static void UstawPole(TextView Pole, KonfiguracjaPolaRachunku K, string Tekst)
        {
            Pole.Visibility = Tekst == null ? ViewStates.Gone : ViewStates.Visible;
            Pole.Text = Tekst;
            if (K.WielkoscCzcionki > 0) Pole.SetTextSize(ComplexUnitType.Sp, K.WielkoscCzcionki);
            Pole.SetTypeface(null, (K.CzyPogrubienie ? TypefaceStyle.Bold : 0) | (K.CzyKursywa ? TypefaceStyle.Italic : 0));
            Pole.PaintFlags = K.CzyPodkreslenie ? Pole.PaintFlags | PaintFlags.UnderlineText : Pole.PaintFlags & ~PaintFlags.UnderlineText;
        }
    }
}
