namespace SelteNex
{
    /// <summary>
    /// Pola linijki rachunku; nazwa jest zapisywana w bazie i jest domyślnym tekstem pola.
    /// </summary>
    public enum EnumPozycjeLinijekRachunku
    {
        Brak,
        NazwaArtykulu,
        Rozmiar,
        Ilosc,
        Wartosc,
        CenaBrutto,
        Zawartosc,
        JMS,
        Opis,
        InformacjeDlaKuchni,
        NazwaReceptury,
        KolejnoscPodawania,
        NumerPozycji,
        NumerGoscia,
        IloscTalerzy,
        NaIleDzielonaPizza,
        NaIleKrojonaPizza,
        CzasWykonania,
        DataZamowienia,
        DataPrzygotowania,
        DataStorna,
        DLSOPIS,
        DLTOpis,
        NazwiskoImie
    }
}
