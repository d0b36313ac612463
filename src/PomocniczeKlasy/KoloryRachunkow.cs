/*
 * Sets Rachunek.KolorRachunku from the minutes passed since a time chosen by
 * Biezace.JakZmieniamyRachunki, using the bill colors prepared in Pomocnicza.
 */
using SelteNex.Pomocnicze;

namespace SelteNex.PomocniczeKlasy
{
    /// <summary>
    /// Kolor karty rachunku według Biezace.JakZmieniamyRachunki: drugi kolor po
    /// CzasDrugiKolorRachunku minutach, trzeci po CzasTrzeciKolorRachunku (0 = wyłączony).
    /// </summary>
    public class KoloryRachunkow
    {
        public void UstawKolorRachunkuFull(Rachunek rachunek)
        {
            // An unknown mode gives null, which counts as zero minutes and keeps the default
            // color.
            DateTime? Od = Biezace.JakZmieniamyRachunki switch
            {
                EnumPoCzymZmieniamyRachunki.PoCzasieOdDodaniaRachunku => rachunek.DSR_DataOtwarcia,
                // Czas liczony od zaplanowanego wydania (czasu przygotowania) rachunku.
                EnumPoCzymZmieniamyRachunki.DoWydaniaRachunku => rachunek.DSR_CzasPrzygotowania,
                EnumPoCzymZmieniamyRachunki.PoCzasieOdZabonowaniaNajstarszejNiewydanejLinijki => rachunek.DataNajstarszejLinijki,
                EnumPoCzymZmieniamyRachunki.PoCzasieOdZabonowaniaNajnowszejNiewydanejLinijki => rachunek.DataNajnowszejLinijki,
                _ => null
            };
            // A date left at DateTime.MinValue also counts as zero. A time still in the future
            // gives negative minutes and the default color.
            double Minuty = Od.HasValue && Od.Value > DateTime.MinValue ? (SQLObiekty.Aktualnyczas() - Od.Value).TotalMinutes : 0;
            // The third color is tested first, so it wins once both limits are passed. Example:
            // with limits 10 and 20, 15 minutes gives the second color and 25 gives the third.
            if (Biezace.CzasTrzeciKolorRachunku > 0 && Minuty >= Biezace.CzasTrzeciKolorRachunku)
                rachunek.KolorRachunku = Pomocnicza.TrzeciKolorRachunku;
            else if (Biezace.CzasDrugiKolorRachunku > 0 && Minuty >= Biezace.CzasDrugiKolorRachunku)
                rachunek.KolorRachunku = Pomocnicza.DrugiKolorRachunku;
            else
                rachunek.KolorRachunku = Pomocnicza.DomyslnyKolorRachunku;
        }
    }
}
