/*
 * Holds one component row tied to a main line through DSL_DSLIDPowiazana and fills itself from a
 * DataRow. It reports success as a bool, so a bad row gives false instead of throwing.
 */
using SelteNex.Klasy;
using System.Data;

namespace SelteNex
{
    /// <summary>
    /// Składnik linijki (linijka powiązana z linijką główną).
    /// </summary>
    public class Skladnik
    {
        public long DSL_DSLIDPowiazana { get; set; }
        public string ART_Nazwa { get; set; } = string.Empty;
        public decimal DSL_Ilosc { get; set; }
        public decimal DSL_Zawartosc { get; set; }
        public string JMS { get; set; } = string.Empty;
        public EnumRodzajSkladnika DSL_DLTID { get; set; }

        /// <summary>
        /// False, gdy wiersz nie ma któregoś z pól składnika.
        /// </summary>
        public bool FromDataRow(DataRow row)
        {
            try
            {
                DSL_DSLIDPowiazana = WalkaZNullami.Long2Long(row["DSL_DSLIDPowiazana"]);
                ART_Nazwa = WalkaZNullami.String2String(row["ART_Nazwa"]);
                DSL_Ilosc = WalkaZNullami.Decimal2Decimal(row["DSL_Ilosc"]);
                DSL_Zawartosc = WalkaZNullami.Decimal2Decimal(row["DSL_Zawartosc"]);
                JMS = WalkaZNullami.String2String(row["JMS"]);
                // The DSL_DLTID integer is read first and then passed through BuforRachunkow's
                // mapping, so the property holds the mapped EnumRodzajSkladnika value rather than
                // the raw number.
                DSL_DLTID = NowePobieranie.BuforRachunkow.MapujRodzajSkladnika(WalkaZNullami.Int2Int(row["DSL_DLTID"]));
                return true;
            }
            catch (Exception)
            {
                // Any exception ends the fill with false. This covers a column missing from the
                // row's table (the DataRow indexer throws), a failed conversion, or a failed
                // mapping. Properties assigned before the failing column keep their new values.
                return false;
            }
        }
    }
}
