/*
 * Holds one configuration entry (collection byte, parameter and value) read from the PKD_ columns
 * of a DataRow, or left unset by the parameterless constructor.
 */
using System.Data;

namespace SelteNex.Klasy
{
	/// <summary>
	/// Dane konfiguracji do zapisu w bazie danych SQL.
	/// </summary>
	public class DaneKonfiguracjiDoZapisuDoSQL
	{
		public byte Kolekcja { get; set; }
		public string? Parametry { get; set; }
		public string? Wartosc { get; set; }
		public DaneKonfiguracjiDoZapisuDoSQL() { }
		public DaneKonfiguracjiDoZapisuDoSQL(DataRow Wiersz)
		{
			// A null row leaves Kolekcja at 0 and both strings null.
			if (Wiersz != null)
			{
				this.Kolekcja = WalkaZNullami.Byte2Byte(Wiersz["PKD_Kolekcja"]);
				this.Parametry = WalkaZNullami.String2String(Wiersz["PKD_Parametr"]);
				this.Wartosc = WalkaZNullami.String2String(Wiersz["PKD_Wartosc"]);
			}
		}
	}
}
