namespace SelteNex
{
    public enum EnumTypLog
    {
        Information,
        Exception
    }

    /// <summary>
    /// Motyw zapisany jako liczba (byte); 0 i brak zapisu to motyw ciemny.
    /// </summary>
    public enum EnumMotywyAplikacji : byte
    {
        CiemnyMotyw,
        JasnyMotyw,
        Pastel,
        HighContrast
    }

    /// <summary>
    /// Nazwy są zapisywane w konfiguracji jako tekst.
    /// </summary>
    public enum EnumCzcionki
    {
        Arial,
        Archivo_Black,
        Alex,
        Open_Sans
    }

    /// <summary>
    /// Nazwy są zapisywane w konfiguracji jako tekst.
    /// </summary>
    public enum EnumJezyk
    {
        PL,
        EN,
        AR
    }

    public enum EnumRodzajWagi
    {
        CAS,
        RADWAG,
        FAWAGWS1,
        DIGI,
        Recznie
    }

    /// <summary>
    /// Kolejność jest zapisywana jako liczba (0-4).
    /// </summary>
    public enum EnumPoCzymZmieniamyRachunki
    {
        StalyKolorRachunkow,
        PoCzasieOdDodaniaRachunku,
        DoWydaniaRachunku,
        PoCzasieOdZabonowaniaNajstarszejNiewydanejLinijki,
        PoCzasieOdZabonowaniaNajnowszejNiewydanejLinijki
    }

    public enum EnumRodzajSkladnika
    {
        Glowny,
        Standardowy,
        Dodany,
        Odjety
    }
}
