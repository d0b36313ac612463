using System.Data;

namespace SelteNex.Klasy
{
	/// <summary>
	/// Pozycja szablony.
	/// </summary>
	public class PXS
	{
		/// <summary>
		/// Pozycja szablonu.
		/// </summary>
		public int PXS_ID { get; set; }
		/// <summary>
		/// Pozycja szablonu "ID szablonu".
		/// </summary>
		public int PXS_PSZID { get; set; }
		/// <summary>
		/// Pozycja szablonu "ID kategorii".
		/// </summary>
		public int PXS_KATID { get; set; }
		/// <summary>
		/// Pozycja szablonu "ID stanowiska przygotowań".
		/// </summary>
		public int PXS_SSPID { get; set; }
		/// <summary>
		/// Stwórz obiekt klasy "PXS" z wiersza DataRow (np pyatego z bazy danych).
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public static PXS FromDataRow(DataRow row)
		{
			// Every ID column must be present. A null in any of them is left to
			// WalkaZNullami.Int2Int.
			return new()
			{
				PXS_ID = WalkaZNullami.Int2Int(row["PXS_ID"]),
				PXS_PSZID = WalkaZNullami.Int2Int(row["PXS_PSZID"]),
				PXS_KATID = WalkaZNullami.Int2Int(row["PXS_KATID"]),
				PXS_SSPID = WalkaZNullami.Int2Int(row["PXS_SSPID"])
			};
		}
	}
}
