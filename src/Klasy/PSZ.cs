using System.Data;

namespace SelteNex.Klasy
{
	/// <summary>
	/// Pozycja szablonu.
	/// </summary>
	public class PSZ
	{
		/// <summary>
		/// Pozycja szablonu numeryczny identyfikator.
		/// </summary>
		public int PSZ_ID { get; set; }
		/// <summary>
		/// Pozycja szablonu nazwa.
		/// </summary>
		public string PSZ_Nazwa { get; set; } = string.Empty;
		/// <summary>
		/// Pozycja szablonu informacja o tym, czy produkty danej kategorii z dania zestaw mają być wybierane powtórnie, dla każdego dania.
		/// </summary>
		public bool PSZ_CzyRazemZZestawamiWybieracSkladniki { get; set; }
		/// <summary>
		/// Stwórz obiekt klasy "PSZ" z wiersza DataRow (np pyatego z bazy danych).
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public static PSZ FromDataRow(DataRow row)
		{
			// Throws on a null row or a missing column, with no empty-object fallback.
			return new()
			{
				PSZ_ID = WalkaZNullami.Int2Int(row["PSZ_ID"]),
				PSZ_Nazwa = WalkaZNullami.String2String(row["PSZ_Nazwa"]),
				PSZ_CzyRazemZZestawamiWybieracSkladniki = WalkaZNullami.Bool2Bool(row["PSZ_CzyRazemZZestawamiWybieracSkladniki"])
			};
		}
	}
}
