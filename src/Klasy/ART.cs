using System.Data;

namespace SelteNex.Klasy
{
	/// <summary>
	/// Artykuły.
	/// </summary>
	public class ART
	{
		/// <summary>
		/// Artykuł unikalny numeryczny identyfikator.
		/// </summary>
		public int ART_ID { get; set; }
		/// <summary>
		/// Artykuł numer.
		/// </summary>
		public int ART_Nr { get; set; }
		/// <summary>
		/// Artykuł nazwa.
		/// </summary>
		public string ART_Nazwa { get; set; }

		/// <summary>
		/// Jednostka miary zużycia (np. surowca) podczas sprzedaży artykułu.
		/// </summary>
		public string JMZ { get; set; } = string.Empty;
		/// <summary>
		/// Jednostka miary sprzedaży artykułu.
		/// </summary>
		public string JMS { get; set; } = string.Empty;
		/// <summary>
		/// Artykuł kolor.
		/// </summary>
		public int ART_Kolor { get; set; }
		/// <summary>
		/// Artykuł pole "czas wykonania".
		/// </summary>
		public short ART_CzasWykonania { get; set; }
		/// <summary>
		/// Artykuł informacja o tym, czy artykuł jest sprzedawany na minuty.
		/// </summary>
		public bool ART_CzySprzedazNaMinuty { get; set; }
		/// <summary>
		/// Artykuł timestamp.
		/// </summary>
		public long ART_Timestamp { get; set; }
		/// <summary>
		/// Kategoria artykułu.
		/// </summary>
		public int KATID { get; set; }
		/// <summary>
		/// Stwórz obiekt klasy "ART" z wiersza DataRow (np pyatego z bazy danych).
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public static ART FromDataRow(DataRow row)
		{
			// There is no null check or try here, unlike CTL or DSL. A null row or a missing
			// column throws to the caller. The category comes from the column "KAT_ID", not an
			// "ART_" column, so the query must select or join it under that name.
			// Unlike the try-based mappers, this never returns null.
			return new()
			{
				ART_ID = WalkaZNullami.Int2Int(row["ART_ID"]),
				ART_Nr = WalkaZNullami.Int2Int(row["ART_Nr"]),
				ART_Nazwa = WalkaZNullami.String2String(row["ART_Nazwa"]),
				ART_Kolor = WalkaZNullami.Int2Int(row["ART_Kolor"]),
				JMZ = WalkaZNullami.String2String(row["JMZ"]),
				JMS = WalkaZNullami.String2String(row["JMS"]),
				ART_CzasWykonania = WalkaZNullami.Short2Short(row["ART_CzasWykonania"]),
				ART_CzySprzedazNaMinuty = WalkaZNullami.Bool2Bool(row["ART_CzySprzedazNaMinuty"]),
				ART_Timestamp = WalkaZNullami.Long2Long(row["ART_Timestamp"]),
				KATID = WalkaZNullami.Int2Int(row["KAT_ID"]),
			};
		}
	}
}
