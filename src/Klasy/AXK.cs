/*
 * Builds an AXK record from one DataRow, passing each of its four columns through the
 * WalkaZNullami converters.
 */
namespace SelteNex.Klasy
{
	using System.Data;

	public class AXK
	{
		public int AXK_ID { get; set; }
		public int AXK_KATID { get; set; }
		public int AXK_ARTID { get; set; }
		public long AXK_TS { get; set; }

		public static AXK FromDataRow(DataRow row)
		{
			// A null row or a missing column throws here.
			return new AXK
			{
				AXK_ID = WalkaZNullami.Int2Int(row["AXK_ID"]),
				AXK_KATID = WalkaZNullami.Int2Int(row["AXK_KATID"]),
				AXK_ARTID = WalkaZNullami.Int2Int(row["AXK_ARTID"]),
				AXK_TS = WalkaZNullami.Long2Long(row["AXK_TS"]),
			};
		}
	}
}
