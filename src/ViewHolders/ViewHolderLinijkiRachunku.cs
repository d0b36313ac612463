using Android.Graphics;
using Android.Util;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;

namespace SelteNex.ViewHolders
{
    /// <summary>
    /// Linijka na karcie rachunku: wiersz (ConstraintLayout w FrameLayout, jak zakłada PomocStylu) z 12
    /// polami według Biezace.ListaKonfiguracjaLinijkiRachunku.
    /// </summary>
    public class ViewHolderLinijkiRachunku : RecyclerView.ViewHolder
    {
        private readonly TextView[] Pola;

        public ViewHolderLinijkiRachunku(View itemView) : base(itemView)
        {
            Wiersz = itemView.FindViewById<ConstraintLayout>(Resource.Id.constraintLayoutLinijka);
            Pola = ZnajdzPola(itemView, "pole");
            itemView.Click += (s, e) =>
            {
                Biezace.ZmienCzasOstatnieKlikniecie();
                UstawZaznaczenie();
            };
        }

        public Linijka Linijka { get; private set; }
        public ConstraintLayout Wiersz { get; }

        public void Pokaz(Linijka L)
        {
            Linijka = L;
            foreach (var K in Biezace.ListaKonfiguracjaLinijkiRachunku.Where(X => X.PozycjaLinijki is >= 1 and <= 12))
                UstawPole(Pola[K.PozycjaLinijki - 1], K, K.DefinicjaLinijki == EnumPozycjeLinijekRachunku.Brak ? null : L.PobierzNazwePoTAGu(K.DefinicjaLinijki));
            // Wygląd według Biezace.ListaZaznaczonychIDLinijek: stan odwrócony, a PomocStylu przełącza go z powrotem.
            lock (Biezace.ListaZaznaczonychIDLinijek)
            {
                if (Biezace.ListaZaznaczonychIDLinijek.RemoveAll(X => X == L.DSL_ID) == 0)
                    Biezace.ListaZaznaczonychIDLinijek.Add(L.DSL_ID);
                UstawZaznaczenie();
            }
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
