namespace SelteNex.Klasy
{
	using System.Data;

	/// <summary>
	/// Category record, mapped through WalkaZNullami.
	/// </summary>
	public class KAT
	{
		public int KAT_ID { get; set; }
		public string KAT_Nazwa { get; set; } = string.Empty;
		public int KAT_Kolor { get; set; }
		public long KAT_Timestamp { get; set; }
		public int KAT_KGRID { get; set; }
		/// <summary>
		/// Stwórz obiekt klasy "KAT" z wiersza DataRow (np pyatego z bazy danych).
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public static KAT FromDataRow(DataRow row)
		{
			// Throws on a null row or a missing column, including KAT_KGRID.
			return new KAT
			{
				KAT_ID = WalkaZNullami.Int2Int(row["KAT_ID"]),
				KAT_Nazwa = WalkaZNullami.String2String(row["KAT_Nazwa"]),
				KAT_Kolor = WalkaZNullami.Int2Int(row["KAT_Kolor"]),
				KAT_Timestamp = WalkaZNullami.Long2Long(row["KAT_Timestamp"]),
				KAT_KGRID = WalkaZNullami.Int2Int(row["KAT_KGRID"])
			};
		}
	}
}
