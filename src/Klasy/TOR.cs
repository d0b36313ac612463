/*
 * Holds one row of a table whose columns carry the TOR_ prefix, as typed properties. FromDataRow
 * builds an instance from a DataRow by passing each column through a WalkaZNullami helper. Any
 * null, DBNull or unconvertible value therefore becomes zero, false or an empty string instead of
 * an exception. A column name missing from the row still throws from the DataRow indexer.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using Plugin.Connectivity.Abstractions;
using SelteNex.Fragmenty;
using SelteNex.Klasy;
using SelteNex.Pomocnicze;
using System.Data;
using System.Data.Common;

namespace SelteNex.Klasy
{
    /// <summary>
    /// A plain data holder with no validation: every property can be set freely after construction.
    /// </summary>
    public class TOR
    {
        /// <summary>
        /// A byte key, so FromDataRow returns 0 both for a real 0 and for any stored value that
        /// fails conversion to byte.
        /// </summary>
        public byte TOR_ID { get; set; }
        public string TOR_Skrot { get; set; } = string.Empty;
        public string TOR_Nazwa { get; set; } = string.Empty;
        public byte TOR_FPLID { get; set; }
        public int TOR_FRBID { get; set; }
        public int TOR_CENID { get; set; }
        public int TOR_Kolor { get; set; }
        public bool TOR_CzyWymagaWskazaniaStolika { get; set; }
        public bool TOR_CzyGrupowy { get; set; }
        public bool TOR_CzyNaWynos { get; set; }
        public bool TOR_CzyNaKarte { get; set; }
        public bool TOR_CzyWidocznyNaEkranie { get; set; }
        public bool TOR_CzyZDostawa { get; set; }
        public bool TOR_CzyWymagaWskazaniaKontrahenta { get; set; }
        public bool TOR_CzyPozwalaNaOpis { get; set; }
        public bool TOR_CzyZRezerwacji { get; set; }
        public byte TOR_VATNr { get; set; }
        public bool TOR_CzyZastrzezony { get; set; }
        public bool TOR_CzyZwiekszaLicznikDzienny { get; set; }
        public bool TOR_CzyZwiekszaLicznikNaWynos { get; set; }
        public bool TOR_CzyWymagaOpisu { get; set; }
        public bool TOR_CzyWstrzymywaczamowienia { get; set; }

        /// <summary>
        /// Read through Int2Int, so a null column gives 0 rather than any positive count.
        /// </summary>
        public int TOR_IloscEgzemplarzyWydrukuRachunku { get; set; }

        public int TOR_EKRID { get; set; }
        public byte TOR_SAUIDPrzedOtwarciem { get; set; }
        public byte TOR_DFNr { get; set; }
        /// <summary>
        /// Read with Long2Long; a null or unconvertible value becomes 0, the same as a new
        /// instance.
        /// </summary>
        public long TOR_TS { get; set; }
        /// <summary>
        /// The assignments repeat the property initialisers, so new TOR() and an all-null row from
        /// FromDataRow end up with the same zero, false and empty values.
        /// </summary>
        public TOR()
        {
            TOR_ID = 0x00;
            TOR_Skrot = string.Empty;
            TOR_Nazwa = string.Empty;
            TOR_FPLID = 0;
            TOR_FRBID = 0;
            TOR_CENID = 0;
            TOR_Kolor = 0;
            TOR_CzyWymagaWskazaniaStolika = false;
            TOR_CzyGrupowy = false;
            TOR_CzyNaWynos = false;
            TOR_CzyNaKarte = false;
            TOR_CzyWidocznyNaEkranie = false;
            TOR_CzyZDostawa = false;
            TOR_CzyWymagaWskazaniaKontrahenta = false;
            TOR_CzyPozwalaNaOpis = false;
            TOR_CzyZRezerwacji = false;
            TOR_VATNr = 0;
            TOR_CzyZastrzezony = false;
            TOR_CzyZwiekszaLicznikDzienny = false;
            TOR_CzyZwiekszaLicznikNaWynos = false;
            TOR_CzyWymagaOpisu = false;
            TOR_CzyWstrzymywaczamowienia = false;
            TOR_IloscEgzemplarzyWydrukuRachunku = 0;
            TOR_EKRID = 0;
            TOR_SAUIDPrzedOtwarciem = 0;
            TOR_DFNr = 0;
            TOR_TS = 0;
        }
        /// <summary>
        /// The object initialiser runs the constructor first and then overwrites every property.
        /// Bool2Bool accepts numeric and "True"/"False" values, so 1 gives true, but a text "1"
        /// fails Convert.ToBoolean and becomes false. Int columns outside the int range become 0.
        /// </summary>
        public static TOR FromDataRow(DataRow R)
        {
            // Byte columns pass through Byte2Byte, so a stored value outside 0..255 silently
            // becomes 0 and is indistinguishable from a real 0.
            // Text columns use UniwersalnyString, so a non-text column read here would come back
            // formatted, e.g. a bit column as "0" or "1".
            return new TOR
            {
                TOR_ID = WalkaZNullami.Byte2Byte(R["TOR_ID"]),
                TOR_Skrot = WalkaZNullami.UniwersalnyString(R["TOR_Skrot"]),
                TOR_Nazwa = WalkaZNullami.UniwersalnyString(R["TOR_Nazwa"]),
                TOR_FPLID = WalkaZNullami.Byte2Byte(R["TOR_FPLID"]),
                TOR_FRBID = WalkaZNullami.Int2Int(R["TOR_FRBID"]),
                TOR_CENID = WalkaZNullami.Int2Int(R["TOR_CENID"]),
                TOR_Kolor = WalkaZNullami.Int2Int(R["TOR_Kolor"]),
                TOR_CzyWymagaWskazaniaStolika = WalkaZNullami.Bool2Bool(R["TOR_CzyWymagaWskazaniaStolika"]),
                TOR_CzyGrupowy = WalkaZNullami.Bool2Bool(R["TOR_CzyGrupowy"]),
                TOR_CzyNaWynos = WalkaZNullami.Bool2Bool(R["TOR_CzyNaWynos"]),
                TOR_CzyNaKarte = WalkaZNullami.Bool2Bool(R["TOR_CzyNaKarte"]),
                TOR_CzyWidocznyNaEkranie = WalkaZNullami.Bool2Bool(R["TOR_CzyWidocznyNaEkranie"]),
                TOR_CzyZDostawa = WalkaZNullami.Bool2Bool(R["TOR_CzyZDostawa"]),
                TOR_CzyWymagaWskazaniaKontrahenta = WalkaZNullami.Bool2Bool(R["TOR_CzyWymagaWskazaniaKontrahenta"]),
                TOR_CzyPozwalaNaOpis = WalkaZNullami.Bool2Bool(R["TOR_CzyPozwalaNaOpis"]),
                TOR_CzyZRezerwacji = WalkaZNullami.Bool2Bool(R["TOR_CzyZRezerwacji"]),
                TOR_VATNr = WalkaZNullami.Byte2Byte(R["TOR_VATNr"]),
                TOR_CzyZastrzezony = WalkaZNullami.Bool2Bool(R["TOR_CzyZastrzezony"]),
                TOR_CzyZwiekszaLicznikDzienny = WalkaZNullami.Bool2Bool(R["TOR_CzyZwiekszaLicznikDzienny"]),
                TOR_CzyZwiekszaLicznikNaWynos = WalkaZNullami.Bool2Bool(R["TOR_CzyZwiekszaLicznikNaWynos"]),
                TOR_CzyWymagaOpisu = WalkaZNullami.Bool2Bool(R["TOR_CzyWymagaOpisu"]),
                TOR_CzyWstrzymywaczamowienia = WalkaZNullami.Bool2Bool(R["TOR_CzyWstrzymywaczamowienia"]),
                TOR_IloscEgzemplarzyWydrukuRachunku = WalkaZNullami.Int2Int(R["TOR_IloscEgzemplarzyWydrukuRachunku"]),
                TOR_EKRID = WalkaZNullami.Int2Int(R["TOR_EKRID"]),
                TOR_SAUIDPrzedOtwarciem = WalkaZNullami.Byte2Byte(R["TOR_SAUIDPrzedOtwarciem"]),
                TOR_DFNr = WalkaZNullami.Byte2Byte(R["TOR_DFNr"]),
                TOR_TS = WalkaZNullami.Long2Long(R["TOR_TS"]),
            };
        }
    }
}
