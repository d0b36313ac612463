/*
 * Holds one bill line's values for the kitchen screen and turns them into the text of one
 * line-template field. FromDataRow copies every column through WalkaZNullami converters and
 * reports failure as false instead of throwing. PobierzNazwePoTAGu maps each
 * EnumPozycjeLinijekRachunku value to a formatted property, which is how the fields chosen in the
 * template editor get their text. CzyZaznaczony, Skladniki and Pozycja are never read from the
 * row, so they keep whatever the caller sets, and Skladniki starts as an empty list.
 */
using SelteNex.Klasy;
using System.Data;

namespace SelteNex
{
    /// <summary>
    /// Linijka rachunku na ekranie kuchni, budowana z DSL (BuforRachunkow.FromDSRDSL) albo z wiersza
    /// fnDSL_LinijkiDlaAndroidKDS (FromDataRow); składniki to linijki z nią powiązane.
    /// </summary>
    public class Linijka
    {
        public long DSL_ID { get; set; }
        public long DSL_DSLIDPowiazana { get; set; }
        public long DSL_DSRID { get; set; }
        public short DSL_NrPozycji { get; set; }
        public byte DSL_KolejnoscPodawania { get; set; }
        public byte DSL_NrGoscia { get; set; }
        public int SSPID { get; set; }
        public int DSL_ARTID { get; set; }
        public bool ART_CzySprzedazNaMinuty { get; set; }
        public string JMZ { get; set; } = string.Empty;
        public string JMS { get; set; } = string.Empty;
        public short ART_CzasWykonania { get; set; }
        public string DSL_Opis { get; set; } = string.Empty;
        public string Rozmiar { get; set; } = string.Empty;
        public decimal DSL_Zawartosc { get; set; }
        public string ART_Nazwa { get; set; } = string.Empty;
        public string DSL_InformacjeDoKuchni { get; set; } = string.Empty;
        public decimal DSL_Ilosc { get; set; }
        public decimal DSL_CenaSprzedazyBrutto { get; set; }
        public byte DSL_IloscCzesciDzielona { get; set; }
        public byte DSL_IloscCzesciKrojona { get; set; }
        public byte DSL_IloscTalerzy { get; set; }
        public string NazwaReceptury { get; set; } = string.Empty;
        public int DSL_RENID { get; set; }
        public DateTime DSL_DataOperacji { get; set; }
        public DateTime DSL_DataZamowienia { get; set; }
        /// <summary>
        /// Nullable, unlike the other dates, so a line without this date shows an empty DataStorna
        /// field instead of a time.
        /// </summary>
        public DateTime? DSL_DataStorna { get; set; }
        public DateTime DSL_DataPrzygotowania { get; set; }
        public int DSL_OPRID { get; set; }
        public decimal DSL_IloscWydrukowanaNaZamowieniu { get; set; }
        public string PSZ_Nazwa { get; set; } = string.Empty;
        public int PSZ_ID { get; set; }
        public int SSG_Nr { get; set; }
        /// <summary>
        /// Stan linijki (DLS).
        /// </summary>
        public byte DSL_DLSID { get; set; }
        public string OPR_Nazwisko { get; set; } = string.Empty;
        public string OPR_Imie { get; set; } = string.Empty;
        public bool CzyZaznaczony { get; set; }
        /// <summary>
        /// Starts empty and is not touched by FromDataRow.
        /// </summary>
        public List<Skladnik> Skladniki { get; set; } = new List<Skladnik>();
        /// <summary>
        /// Miejsce w Rachunek.Linijki.
        /// </summary>
        public int Pozycja { get; set; }

        /// <summary>
        /// False, gdy wiersz nie ma któregoś z pól linijki.
        /// </summary>
        public bool FromDataRow(DataRow row)
        {
            // Any exception while reading a column, such as a column the row lacks, makes the
            // method return false; properties assigned before that column keep their new values.
            try
            {
                DSL_ID = WalkaZNullami.Long2Long(row["DSL_ID"]);
                DSL_DSLIDPowiazana = WalkaZNullami.Long2Long(row["DSL_DSLIDPowiazana"]);
                DSL_DSRID = WalkaZNullami.Long2Long(row["DSL_DSRID"]);
                DSL_NrPozycji = WalkaZNullami.Short2Short(row["DSL_NrPozycji"]);
                DSL_KolejnoscPodawania = WalkaZNullami.Byte2Byte(row["DSL_KolejnoscPodawania"]);
                DSL_NrGoscia = WalkaZNullami.Byte2Byte(row["DSL_NrGoscia"]);
                SSPID = WalkaZNullami.Int2Int(row["SSPID"]);
                DSL_ARTID = WalkaZNullami.Int2Int(row["DSL_ARTID"]);
                ART_CzySprzedazNaMinuty = WalkaZNullami.Bool2Bool(row["ART_CzySprzedazNaMinuty"]);
                JMZ = WalkaZNullami.String2String(row["JMZ"]);
                JMS = WalkaZNullami.String2String(row["JMS"]);
                // Shown by the CzasWykonania field as a plain number with no unit.
                ART_CzasWykonania = WalkaZNullami.Short2Short(row["ART_CzasWykonania"]);
                DSL_Opis = WalkaZNullami.String2String(row["DSL_Opis"]);
                Rozmiar = WalkaZNullami.String2String(row["Rozmiar"]);
                DSL_Zawartosc = WalkaZNullami.Decimal2Decimal(row["DSL_Zawartosc"]);
                ART_Nazwa = WalkaZNullami.String2String(row["ART_Nazwa"]);
                DSL_InformacjeDoKuchni = WalkaZNullami.String2String(row["DSL_InformacjeDoKuchni"]);
                // Ilosc times CenaSprzedazyBrutto gives the Wartosc field, e.g. 2 × 12.50 = 25.00,
                // before KwotaWPostaciString formats it.
                DSL_Ilosc = WalkaZNullami.Decimal2Decimal(row["DSL_Ilosc"]);
                DSL_CenaSprzedazyBrutto = WalkaZNullami.Decimal2Decimal(row["DSL_CenaSprzedazyBrutto"]);
                // The two pizza part counts and IloscTalerzy are shown as plain numbers by their
                // fields.
                DSL_IloscCzesciDzielona = WalkaZNullami.Byte2Byte(row["DSL_IloscCzesciDzielona"]);
                DSL_IloscCzesciKrojona = WalkaZNullami.Byte2Byte(row["DSL_IloscCzesciKrojona"]);
                DSL_IloscTalerzy = WalkaZNullami.Byte2Byte(row["DSL_IloscTalerzy"]);
                NazwaReceptury = WalkaZNullami.String2String(row["NazwaReceptury"]);
                DSL_RENID = WalkaZNullami.Int2Int(row["DSL_RENID"]);
                DSL_DataOperacji = WalkaZNullami.DateTime2DateTime(row["DSL_DataOperacji"]);
                // DataZamowienia and DataPrzygotowania are shown as hours and minutes only, e.g.
                // 14:05, so the date part never appears on the line.
                DSL_DataZamowienia = WalkaZNullami.DateTime2DateTime(row["DSL_DataZamowienia"]);
                // Read with the nullable converter so a missing storno date stays null.
                DSL_DataStorna = WalkaZNullami.DateTime2DateTimeNull(row["DSL_DataStorna"]);
                DSL_DataPrzygotowania = WalkaZNullami.DateTime2DateTime(row["DSL_DataPrzygotowania"]);
                DSL_OPRID = WalkaZNullami.Int2Int(row["DSL_OPRID"]);
                DSL_IloscWydrukowanaNaZamowieniu = WalkaZNullami.Decimal2Decimal(row["DSL_IloscWydrukowanaNaZamowieniu"]);
                PSZ_Nazwa = WalkaZNullami.String2String(row["PSZ_Nazwa"]);
                PSZ_ID = WalkaZNullami.Int2Int(row["PSZ_ID"]);
                SSG_Nr = WalkaZNullami.Int2Int(row["SSG_Nr"]);
                // The DLSOPIS field text comes from WyswietlTekst.WyswietlDLSOPIS with this value;
                // DLTOpis and Brak have no arm in the field switch and give an empty string.
                DSL_DLSID = WalkaZNullami.Byte2Byte(row["DSL_DLSID"]);
                // The NazwiskoImie field joins surname and first name with a space and trims the
                // result, so a missing surname leaves no leading space and two empty names give an
                // empty string.
                OPR_Nazwisko = WalkaZNullami.String2String(row["OPR_Nazwisko"]);
                OPR_Imie = WalkaZNullami.String2String(row["OPR_Imie"]);
                // Reached only when every column was read without an exception.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Tekst pola linijki (schemat linijek, wydruk).
        /// </summary>
        public string PobierzNazwePoTAGu(EnumPozycjeLinijekRachunku Pole) => Pole switch
        {
            EnumPozycjeLinijekRachunku.NazwaArtykulu => ART_Nazwa,
            EnumPozycjeLinijekRachunku.Rozmiar => Rozmiar,
            EnumPozycjeLinijekRachunku.Ilosc => Wyswietlanie.IloscWPostaciString(DSL_Ilosc),
            EnumPozycjeLinijekRachunku.Wartosc => Wyswietlanie.KwotaWPostaciString(DSL_Ilosc * DSL_CenaSprzedazyBrutto),
            EnumPozycjeLinijekRachunku.CenaBrutto => Wyswietlanie.KwotaWPostaciString(DSL_CenaSprzedazyBrutto),
            EnumPozycjeLinijekRachunku.Zawartosc => Wyswietlanie.ZawartosWPostaciString(DSL_Zawartosc),
            EnumPozycjeLinijekRachunku.JMS => JMS,
            EnumPozycjeLinijekRachunku.Opis => DSL_Opis,
            EnumPozycjeLinijekRachunku.InformacjeDlaKuchni => DSL_InformacjeDoKuchni,
            EnumPozycjeLinijekRachunku.NazwaReceptury => NazwaReceptury,
            EnumPozycjeLinijekRachunku.KolejnoscPodawania => DSL_KolejnoscPodawania.ToString(),
            EnumPozycjeLinijekRachunku.NumerPozycji => DSL_NrPozycji.ToString(),
            EnumPozycjeLinijekRachunku.NumerGoscia => DSL_NrGoscia.ToString(),
            EnumPozycjeLinijekRachunku.IloscTalerzy => DSL_IloscTalerzy.ToString(),
            EnumPozycjeLinijekRachunku.NaIleDzielonaPizza => DSL_IloscCzesciDzielona.ToString(),
            EnumPozycjeLinijekRachunku.NaIleKrojonaPizza => DSL_IloscCzesciKrojona.ToString(),
            EnumPozycjeLinijekRachunku.CzasWykonania => ART_CzasWykonania.ToString(),
            EnumPozycjeLinijekRachunku.DataZamowienia => DSL_DataZamowienia.ToString("HH:mm"),
            EnumPozycjeLinijekRachunku.DataPrzygotowania => DSL_DataPrzygotowania.ToString("HH:mm"),
            EnumPozycjeLinijekRachunku.DataStorna => DSL_DataStorna?.ToString("HH:mm") ?? string.Empty,
            EnumPozycjeLinijekRachunku.DLSOPIS => WyswietlTekst.WyswietlDLSOPIS(DSL_DLSID),
            EnumPozycjeLinijekRachunku.NazwiskoImie => (OPR_Nazwisko + " " + OPR_Imie).Trim(),
            _ => string.Empty
        };
    }
}
