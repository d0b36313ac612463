/*
 * Fills a sales station's id and name from a DataRow through WalkaZNullami converters; a row
 * lacking either column makes the indexer throw.
 */
using System.Data;

namespace SelteNex.Klasy
{
    /// <summary>
    /// Stanowisko sprzedaży z SSP_StanowiskaSprzedazy (SSP_ID, SSP_Nazwa).
    /// </summary>
    public class StanowiskaSprzedazy
    {
        public int SSP_ID { get; set; }
        public string SSP_Nazwa { get; set; } = string.Empty;

        public void FromDataRow(DataRow row)
        {
            SSP_ID = WalkaZNullami.Int2Int(row["SSP_ID"]);
            SSP_Nazwa = WalkaZNullami.String2String(row["SSP_Nazwa"]);
        }
    }
}
