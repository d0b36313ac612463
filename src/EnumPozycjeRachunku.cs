namespace SelteNex
{
    /// <summary>
    /// Pola nagłówka rachunku; nazwa jest zapisywana w bazie i jest domyślnym tekstem pola.
    /// </summary>
    public enum EnumPozycjeRachunku
    {
        Brak,
        NumerZamowienia,
        NumerDzienny,
        NumerNaWynos,
        NumerStolika,
        SkrotStolika,
        TypOtwarciaRachunku,
        KtoPrzyjalZamowienie,
        WartoscZamowienia,
        AdresZamowienia,
        OpisRachunku,
        SSP_Nazwa,
        CzasOdOtwarciaZamowienia,
        CzasOdPrzyjeciaOstatniejPotrawy,
        CzasGotowosciDoWydania,
        CzasOdZabonowania
    }
}
