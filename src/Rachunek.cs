/*
 * Holds one bill as the kitchen screen shows it: header data, operator, table and opening-type
 * columns, plus its lines. FromDataRow fills the header from a query row and reports failure
 * instead of throwing. KoloryRachunkow sets KolorRachunku. PobierzNazwePoPozycjiZamowienia turns a
 * header field choice into text. For the opening type, delivery wins over takeaway, and takeaway
 * wins over table. SSP_Nazwa comes from the first line's SSPID and is empty without lines or
 * stations.
 */
using Android.Content.Res;
using SelteNex.Klasy;
using System.Data;

namespace SelteNex
{
    /// <summary>
    /// Rachunek pokazywany na ekranie kuchni, budowany z DSR i jego linijek
    /// (BuforRachunkow.FromDSRDSL) albo z wiersza fnDSR_RachunkiDlaAndroidKDS (FromDataRow).
    /// </summary>
    public class Rachunek
    {
        public long DSR_ID { get; set; }
        public int DSR_NrRachunku { get; set; }
        public short DSR_NrDzienny { get; set; }
        public short DSR_NrNaWynos { get; set; }
        /// <summary>
        /// Text fields start empty rather than null, so they read as empty before FromDataRow fills
        /// them.
        /// </summary>
        public string DSR_Opis { get; set; } = string.Empty;
        public DateTime DSR_DataOtwarcia { get; set; }
        public DateTime DSR_DataOstatniejObslugi { get; set; }
        public DateTime DSR_DataZamkniecia { get; set; }
        public decimal DSR_KwotaRachunku { get; set; }
        public int DSR_OPRID { get; set; }
        public decimal DSR_IloscGosci { get; set; }
        public string DSR_Telefon { get; set; } = string.Empty;
        public DateTime DSR_CzasZamowienia { get; set; }
        public DateTime DSR_CzasPrzygotowania { get; set; }
        public DateTime DSR_CzasDostarczenia { get; set; }
        public string AdresDostawy { get; set; } = string.Empty;
        public string OPR_NazwiskoIImie { get; set; } = string.Empty;
        public int SSG_Nr { get; set; }
        public short STO_Nr { get; set; }
        public string STO_Skrot { get; set; } = string.Empty;
        public int TOR_Kolor { get; set; }
        public bool TOR_CzyNaStolik { get; set; }
        public bool TOR_CzyNaWynos { get; set; }
        public bool TOR_CzyZDostawa { get; set; }
        /// <summary>
        /// Typ otwarcia, który nie jest ani na stolik, ani na wynos, ani z dostawą.
        /// </summary>
        public bool TOR_CzyInne => !TOR_CzyNaStolik && !TOR_CzyNaWynos && !TOR_CzyZDostawa;
        /// <summary>
        /// Starts empty. DataNajnowszejLinijki and DataNajstarszejLinijki depend on it.
        /// </summary>
        public List<Linijka> Linijki { get; set; } = new List<Linijka>();
        /// <summary>
        /// Miejsce na liście Biezace.Rachunki po sortowaniu.
        /// </summary>
        public int Pozycja { get; set; }
        public bool CzyPrzypiety { get; set; }
        /// <summary>
        /// Kolor karty według wieku rachunku (KoloryRachunkow).
        /// </summary>
        public ColorStateList KolorRachunku { get; set; }

        /// <summary>
        /// With no lines, both dates fall back to DSR_DataOtwarcia, so line-based times count from
        /// the opening.
        /// </summary>
        public DateTime DataNajnowszejLinijki => Linijki.Count > 0 ? Linijki.Max(X => X.DSL_DataZamowienia) : DSR_DataOtwarcia;
        public DateTime DataNajstarszejLinijki => Linijki.Count > 0 ? Linijki.Min(X => X.DSL_DataZamowienia) : DSR_DataOtwarcia;

        /// <summary>
        /// False z opisem błędu, gdy wiersz nie ma któregoś z pól rachunku.
        /// </summary>
        public bool FromDataRow(DataRow row, out string blad)
        {
            // Stays empty on success.
            blad = string.Empty;
            // WalkaZNullami converts each column value. A missing column throws and lands in the
            // catch, and the fields read before it keep their new values, leaving the bill partly
            // filled.
            try
            {
                DSR_ID = WalkaZNullami.Long2Long(row["DSR_ID"]);
                DSR_NrRachunku = WalkaZNullami.Int2Int(row["DSR_NrRachunku"]);
                DSR_NrDzienny = WalkaZNullami.Short2Short(row["DSR_NrDzienny"]);
                DSR_NrNaWynos = WalkaZNullami.Short2Short(row["DSR_NrNaWynos"]);
                DSR_Opis = WalkaZNullami.String2String(row["DSR_Opis"]);
                DSR_DataOtwarcia = WalkaZNullami.DateTime2DateTime(row["DSR_DataOtwarcia"]);
                DSR_DataOstatniejObslugi = WalkaZNullami.DateTime2DateTime(row["DSR_DataOstatniejObslugi"]);
                DSR_DataZamkniecia = WalkaZNullami.DateTime2DateTime(row["DSR_DataZamkniecia"]);
                DSR_KwotaRachunku = WalkaZNullami.Decimal2Decimal(row["DSR_KwotaRachunku"]);
                DSR_OPRID = WalkaZNullami.Int2Int(row["DSR_OPRID"]);
                DSR_IloscGosci = WalkaZNullami.Decimal2Decimal(row["DSR_IloscGosci"]);
                DSR_Telefon = WalkaZNullami.String2String(row["DSR_Telefon"]);
                DSR_CzasZamowienia = WalkaZNullami.DateTime2DateTime(row["DSR_CzasZamowienia"]);
                DSR_CzasPrzygotowania = WalkaZNullami.DateTime2DateTime(row["DSR_CzasPrzygotowania"]);
                DSR_CzasDostarczenia = WalkaZNullami.DateTime2DateTime(row["DSR_CzasDostarczenia"]);
                AdresDostawy = WalkaZNullami.String2String(row["AdresDostawy"]);
                OPR_NazwiskoIImie = WalkaZNullami.String2String(row["OPR_NazwiskoIImie"]);
                SSG_Nr = WalkaZNullami.Int2Int(row["SSG_Nr"]);
                STO_Nr = WalkaZNullami.Short2Short(row["STO_Nr"]);
                STO_Skrot = WalkaZNullami.String2String(row["STO_Skrot"]);
                TOR_Kolor = WalkaZNullami.Int2Int(row["TOR_Kolor"]);
                TOR_CzyNaStolik = WalkaZNullami.Bool2Bool(row["TOR_CzyNaStolik"]);
                TOR_CzyNaWynos = WalkaZNullami.Bool2Bool(row["TOR_CzyNaWynos"]);
                TOR_CzyZDostawa = WalkaZNullami.Bool2Bool(row["TOR_CzyZDostawa"]);
                // Reached only when every column was read.
                return true;
            }
            catch (Exception ex)
            {
                blad = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Tekst pola nagłówka (schemat rachunku, wydruk). Czasy "od" są w pełnych minutach.
        /// </summary>
        public string PobierzNazwePoPozycjiZamowienia(EnumPozycjeRachunku Pozycja) => Pozycja switch
        {
            EnumPozycjeRachunku.NumerZamowienia => DSR_NrRachunku.ToString(),
            EnumPozycjeRachunku.NumerDzienny => DSR_NrDzienny.ToString(),
            EnumPozycjeRachunku.NumerNaWynos => DSR_NrNaWynos.ToString(),
            EnumPozycjeRachunku.NumerStolika => STO_Nr.ToString(),
            EnumPozycjeRachunku.SkrotStolika => STO_Skrot,
            EnumPozycjeRachunku.TypOtwarciaRachunku => NazwyZTlumaczeniem.NazwaPoTlumaczeniu(TOR_CzyZDostawa ? NazwyZTlumaczeniem.NazwaDostawa
                : TOR_CzyNaWynos ? NazwyZTlumaczeniem.NazwaNaWynos : TOR_CzyNaStolik ? NazwyZTlumaczeniem.NazwaNaStolik : NazwyZTlumaczeniem.NazwaInne),
            EnumPozycjeRachunku.KtoPrzyjalZamowienie => OPR_NazwiskoIImie,
            EnumPozycjeRachunku.WartoscZamowienia => Wyswietlanie.KwotaWPostaciString(DSR_KwotaRachunku),
            EnumPozycjeRachunku.AdresZamowienia => AdresDostawy,
            EnumPozycjeRachunku.OpisRachunku => DSR_Opis,
            EnumPozycjeRachunku.SSP_Nazwa => Biezace.StanowiskaSprzedazy?.FirstOrDefault(X => X.SSP_ID == Linijki.FirstOrDefault()?.SSPID)?.SSP_Nazwa ?? string.Empty,
            EnumPozycjeRachunku.CzasOdOtwarciaZamowienia => MinutyOd(DSR_DataOtwarcia),
            EnumPozycjeRachunku.CzasOdPrzyjeciaOstatniejPotrawy => MinutyOd(DataNajnowszejLinijki),
            EnumPozycjeRachunku.CzasOdZabonowania => MinutyOd(DataNajstarszejLinijki),
            EnumPozycjeRachunku.CzasGotowosciDoWydania => DSR_CzasPrzygotowania.ToString("HH:mm"),
            _ => string.Empty
        };

        /// <summary>
        /// The cast truncates toward zero: 90 seconds gives "1" and 30 seconds gives "0". A time
        /// more than a minute in the future gives a negative number.
        /// </summary>
        private static string MinutyOd(DateTime Od) => ((int)(SQLObiekty.Aktualnyczas() - Od).TotalMinutes).ToString();
    }
}
