using System;
using System.Data;

namespace SelteNex.Klasy
{
	/// <summary>
	/// Linia dokumentu sprzedaży.
	/// </summary>
	public class DSL
	{
		/// <summary>
		/// DokumentSprzedazyLinia ID.
		/// </summary>
		public long DSL_ID { get; set; } = 0L;
		/// <summary>
		/// DokumentSprzedazyLinia DSLID powiązana (większa od 0 to taka, która jest powiązana z inną; mniejsza lub równa 0 to taka, która nie jest powiązana z inną).
		/// </summary>
		public long DSL_DSLIDPowiazana { get; set; } = 0L;
		/// <summary>
		/// DokumentSprzedazyLinia "Nr pozycji".
		/// </summary>
		public short DSL_NrPozycji { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "Kolejność podawania" (0, 1, 2...).
		/// </summary>
		public byte DSL_KolejnoscPodawania { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "Nr gościa".
		/// </summary>
		public byte DSL_NrGoscia { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "Ilość".
		/// </summary>
		public decimal DSL_Ilosc { get; set; } = 0.0m;
		/// <summary>
		/// DokumentSprzedazyLinia "Zawartość".
		/// </summary>
		public decimal DSL_Zawartosc { get; set; } = 0.0m;
		/// <summary>
		/// DokumentSprzedazyLinia "ART ID".
		/// </summary>
		public int DSL_ARTID { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia cena sprzedaży brutto.
		/// </summary>
		public decimal DSL_CenaSprzedazyBrutto { get; set; } = 0.0m;
		/// <summary>
		/// DokumentSprzedazyLinia opis.
		/// </summary>
		public string DSL_Opis { get; set; } = string.Empty;
		/// <summary>
		/// DokumentSprzedazyLinia informacje do kuchni.
		/// </summary>
		public string DSL_InformacjeDoKuchni { get; set; } = string.Empty;
		/// <summary>
		/// DokumentSprzedazyLinia "Podział na części".
		/// </summary>
		public byte DSL_IloscCzesciDzielona { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "Krojony na części".
		/// </summary>
		public byte DSL_IloscCzesciKrojona { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "Talerze".
		/// </summary>
		public byte DSL_IloscTalerzy { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "REN ID".
		/// </summary>
		public int DSL_RENID { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "Data operacji".
		/// </summary>
		public DateTime DSL_DataOperacji { get; set; } = DateTime.MinValue;
		/// <summary>
		/// DokumentSprzedazyLinia "Data zamówienia".
		/// </summary>
		public DateTime DSL_DataZamowienia { get; set; } = DateTime.MinValue;
		/// <summary>
		/// DokumentSprzedazyLinia "Data przygotowania".
		/// </summary>
		public DateTime DSL_DataPrzygotowania { get; set; } = DateTime.MinValue;
		/// <summary>
		/// DokumentSprzedazyLinia "OPR ID".
		/// </summary>
		public int DSL_OPRID { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "Typ linii".
		/// </summary>
		public byte DSL_DLTID { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "Status linii".
		/// </summary>
		public byte DSL_DLSID { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "DSR ID".
		/// </summary>
		public long DSL_DSRID { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "Data storna".
		/// </summary>
		public DateTime? DSL_DataStorna { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "DSLID drugiego stopnia powiązania".
		/// </summary>
		public long DSL_DSLID2StopienPowiazania { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "Ilość wydrukowana".
		/// </summary>
		public decimal DSL_IloscWydrukowanaNaZamowieniu { get; set; } = 0.0m;
		/// <summary>
		/// DokumentSprzedazyLinia "DataOperacji zapisana w tabeli DokumentSprzedazyZapisana".
		/// </summary>
		public DateTime DSZ_PrzygotowanoOstatecznie { get; set; } = DateTime.MinValue;
		/// <summary>
		/// DokumentSprzedazyLinia CTL ID.
		/// </summary>
		public int DSL_CTLID { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia SSP ID.
		/// </summary>
		public int DSL_SSPID { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "data rozpoczęcia przygotowania dania".
		/// </summary>
		public DateTime DSZ_RozpoczetoProdukcje { get; set; } = DateTime.MinValue;
		/// <summary>
		/// DokumentSprzedazyLinia "data zakończenia przygotowania dania".
		/// </summary>
		public DateTime DSZ_ZakonczonoProdukcje { get; set; } = DateTime.MinValue;
		/// <summary>
		/// DokumentSprzedazyLinia "data przygotowania wstępnego dania".
		/// </summary>
		public DateTime DSZ_PrzygotowanoWstepnie { get; set; } = DateTime.MinValue;
		/// <summary>
		/// DokumentSprzedazyLinia "data i czas odebrania zadania wykończenia".
		/// </summary>
		public DateTime DSZ_OdebranoZadanieWykonczenia { get; set; } = DateTime.MinValue;
		/// <summary>
		/// DokumentSprzedazyLinia "data wydania".
		/// </summary>
		public DateTime DSZ_Wydano { get; set; } = DateTime.MinValue;
		/// <summary>
		/// DokumentSprzedazyLinia timestamp.
		/// </summary>
		public long DSL_Timestamp { get; set; }
		/// <summary>
		/// Informacja, czy linia dokumentu sprzedaży nawiązuje do składnika.
		/// </summary>
		public bool CzySkladnik => DSL_DLTID is > 3 and < 8;
		/// <summary>
		/// DokumentSprzedazyZapisana (DSZ) timestamp.
		/// </summary>
		public long DSZ_Timestamp { get; set; }
		/// <summary>
		/// DokumentSprzedazyLinia "NazwaReceptury".
		/// </summary>
		public string DSL_NazwaReceptury { get; set; } = string.Empty;
		/// <summary>
		/// Stwórz obiekt klasy "DSL" z wiersza DataRow (np pyatego z bazy danych).
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public static DSL FromDataRow(DataRow row)
		{
			// Same contract as CTL. A null row gives an empty line with ID 0, and any failure
			// gives null instead of an exception.
			try
			{
				if (row == null)
				{
					return new DSL();
				}
				// The row must hold the DSZ_ columns as well as the DSL_ ones, so it has to come
				// from a query that joins both tables. One missing column makes the whole result
				// null. Every DBNull date becomes DateTime.MinValue, except DSL_DataStorna, which
				// stays null. Code that tests for a reversal should check HasValue, not compare
				// with MinValue.
				return new DSL
				{
					DSL_ID = row["DSL_ID"] != DBNull.Value ? Convert.ToInt64(row["DSL_ID"]) : 0L,
					DSL_DSLIDPowiazana = row["DSL_DSLIDPowiazana"] != DBNull.Value ? Convert.ToInt64(row["DSL_DSLIDPowiazana"]) : 0L,
					DSL_NrPozycji = row["DSL_NrPozycji"] != DBNull.Value ? Convert.ToInt16(row["DSL_NrPozycji"]) : (short)0,
					DSL_KolejnoscPodawania = row["DSL_KolejnoscPodawania"] != DBNull.Value ? Convert.ToByte(row["DSL_KolejnoscPodawania"]) : (byte)0,
					DSL_NrGoscia = row["DSL_NrGoscia"] != DBNull.Value ? Convert.ToByte(row["DSL_NrGoscia"]) : (byte)0,
					DSL_Ilosc = row["DSL_Ilosc"] != DBNull.Value ? Convert.ToDecimal(row["DSL_Ilosc"]) : 0.0m,
					DSL_Zawartosc = row["DSL_Zawartosc"] != DBNull.Value ? Convert.ToDecimal(row["DSL_Zawartosc"]) : 0.0m,
					DSL_ARTID = row["DSL_ARTID"] != DBNull.Value ? Convert.ToInt32(row["DSL_ARTID"]) : 0,
					DSL_CenaSprzedazyBrutto = row["DSL_CenaSprzedazyBrutto"] != DBNull.Value ? Convert.ToDecimal(row["DSL_CenaSprzedazyBrutto"]) : 0.0m,
					DSL_Opis = row["DSL_Opis"] != DBNull.Value ? row["DSL_Opis"].ToString() : string.Empty,
					DSL_InformacjeDoKuchni = row["DSL_InformacjeDoKuchni"] != DBNull.Value ? row["DSL_InformacjeDoKuchni"].ToString() : string.Empty,
					DSL_IloscCzesciDzielona = row["DSL_IloscCzesciDzielona"] != DBNull.Value ? Convert.ToByte(row["DSL_IloscCzesciDzielona"]) : (byte)0,
					DSL_IloscCzesciKrojona = row["DSL_IloscCzesciKrojona"] != DBNull.Value ? Convert.ToByte(row["DSL_IloscCzesciKrojona"]) : (byte)0,
					DSL_IloscTalerzy = row["DSL_IloscTalerzy"] != DBNull.Value ? Convert.ToByte(row["DSL_IloscTalerzy"]) : (byte)0,
					DSL_RENID = row["DSL_RENID"] != DBNull.Value ? Convert.ToInt32(row["DSL_RENID"]) : 0,
					DSL_DataOperacji = row["DSL_DataOperacji"] != DBNull.Value ? Convert.ToDateTime(row["DSL_DataOperacji"]) : DateTime.MinValue,
					DSL_DataZamowienia = row["DSL_DataZamowienia"] != DBNull.Value ? Convert.ToDateTime(row["DSL_DataZamowienia"]) : DateTime.MinValue,
					DSL_DataPrzygotowania = row["DSL_DataPrzygotowania"] != DBNull.Value ? Convert.ToDateTime(row["DSL_DataPrzygotowania"]) : DateTime.MinValue,
					DSL_OPRID = row["DSL_OPRID"] != DBNull.Value ? Convert.ToInt32(row["DSL_OPRID"]) : 0,
					DSL_DLTID = row["DSL_DLTID"] != DBNull.Value ? Convert.ToByte(row["DSL_DLTID"]) : (byte)0,
					DSL_DLSID = row["DSL_DLSID"] != DBNull.Value ? Convert.ToByte(row["DSL_DLSID"]) : (byte)0,
					DSL_DSRID = row["DSL_DSRID"] != DBNull.Value ? Convert.ToInt64(row["DSL_DSRID"]) : 0L,
					DSL_DataStorna = row["DSL_DataStorna"] != DBNull.Value ? Convert.ToDateTime(row["DSL_DataStorna"]) : null,
					DSL_IloscWydrukowanaNaZamowieniu = row["DSL_IloscWydrukowanaNaZamowieniu"] != DBNull.Value ? Convert.ToDecimal(row["DSL_IloscWydrukowanaNaZamowieniu"]) : 0.0m,
					DSL_DSLID2StopienPowiazania = row["DSL_DSLID2StopienPowiazania"] != DBNull.Value ? Convert.ToInt64(row["DSL_DSLID2StopienPowiazania"]) : 0L,
					DSZ_PrzygotowanoOstatecznie = row["DSZ_PrzygotowanoOstatecznie"] != DBNull.Value ? Convert.ToDateTime(row["DSZ_PrzygotowanoOstatecznie"]) : DateTime.MinValue,
					DSL_CTLID = row["DSL_CTLID"] != DBNull.Value ? Convert.ToInt32(row["DSL_CTLID"]) : 0,
					DSL_SSPID = row["DSL_SSPID"] != DBNull.Value ? Convert.ToInt32(row["DSL_SSPID"]) : 0,
					DSZ_RozpoczetoProdukcje = row["DSZ_RozpoczetoProdukcje"] != DBNull.Value ? Convert.ToDateTime(row["DSZ_RozpoczetoProdukcje"]) : DateTime.MinValue,
					DSZ_ZakonczonoProdukcje = row["DSZ_ZakonczonoProdukcje"] != DBNull.Value ? Convert.ToDateTime(row["DSZ_ZakonczonoProdukcje"]) : DateTime.MinValue,
					DSZ_PrzygotowanoWstepnie = row["DSZ_PrzygotowanoWstepnie"] != DBNull.Value ? Convert.ToDateTime(row["DSZ_PrzygotowanoWstepnie"]) : DateTime.MinValue,
					DSZ_OdebranoZadanieWykonczenia = row["DSZ_OdebranoZadanieWykonczenia"] != DBNull.Value ? Convert.ToDateTime(row["DSZ_OdebranoZadanieWykonczenia"]) : DateTime.MinValue,
					DSZ_Wydano = row["DSZ_Wydano"] != DBNull.Value ? Convert.ToDateTime(row["DSZ_Wydano"]) : DateTime.MinValue,
					DSL_Timestamp = row["DSL_Timestamp"] != DBNull.Value ? Convert.ToInt64(row["DSL_Timestamp"]) : 0L,
					DSZ_Timestamp = row["DSZ_Timestamp"] != DBNull.Value ? Convert.ToInt64(row["DSZ_Timestamp"]) : 0L,
					DSL_NazwaReceptury = row["DSL_NazwaReceptury"] != DBNull.Value ? row["DSL_NazwaReceptury"].ToString() : string.Empty,

				};
			}
			catch (Exception)
			{
				// The result is null on failure. This differs from the null-row case, which
				// returns an object.
				return null;
			}
		}
	}
}
