namespace SelteNex.Klasy
{
	using System;
	using System.Data;

	/// <summary>
	/// Rachunek
	/// </summary>
	public class DSR
	{
		/// <summary>
		/// ID.
		/// </summary>
		public long DSR_ID { get; set; }
		/// <summary>
		/// Nr rachunku.
		/// </summary>
		public int DSR_NrRachunku { get; set; }
		/// <summary>
		/// Nr dzienny.
		/// </summary>
		public short DSR_NrDzienny { get; set; }
		/// <summary>
		/// Nr na wynos.
		/// </summary>
		public short DSR_NrNaWynos { get; set; }
		/// <summary>
		/// Opis.
		/// </summary>
		public string DSR_Opis { get; set; } = string.Empty;
		/// <summary>
		/// Typ otwarcia rekordu.
		/// </summary>
		public byte DSR_TORID { get; set; }
		/// <summary>
		/// Stolik.
		/// </summary>
		public int DSR_STOID { get; set; }
		/// <summary>
		/// Data otwarcia.
		/// </summary>
		public DateTime DSR_DataOtwarcia { get; set; } = DateTime.MinValue;
		/// <summary>
		/// Data zamknięcia.
		/// </summary>
		public DateTime DSR_DataZamkniecia { get; set; } = DateTime.MinValue;
		/// <summary>
		/// Data ostatniej obsługi.
		/// </summary>
		public DateTime DSR_DataOstatniejObslugi { get; set; } = DateTime.MinValue;
		/// <summary>
		/// Operator.
		/// </summary>
		public int DSR_OPRID { get; set; }
		/// <summary>
		/// Adres dostawy.
		/// </summary>
		public string DSR_AdresDostawy { get; set; } = string.Empty;
		/// <summary>
		/// Opis dostawy.
		/// </summary>
		public string DSR_OpisDostawy { get; set; } = string.Empty;
		/// <summary>
		/// Ilość gości.
		/// </summary>
		public decimal DSR_IloscGosci { get; set; } = 0.0m;
		/// <summary>
		/// Telefon.
		/// </summary>
		public string DSR_Telefon { get; set; } = string.Empty;
		/// <summary>
		/// Czas zamówienia.
		/// </summary>
		public DateTime DSR_CzasZamowienia { get; set; } = DateTime.MinValue;
		/// <summary>
		/// Czas przygotowania.
		/// </summary>
		public DateTime DSR_CzasPrzygotowania { get; set; } = DateTime.MinValue;
		/// <summary>
		/// Czas dostarczenia.
		/// </summary>
		public DateTime DSR_CzasDostarczenia { get; set; } = DateTime.MinValue;
		/// <summary>
		/// Timestamp.
		/// </summary>
		public long DSR_TS { get; set; }
		/// <summary>
		/// DSN ID.
		/// </summary>
		public long DSR_DSNID { get; set; }
		/// <summary>
		/// Tworzy obiekt klasy DSR z wiersza DataRow.
		/// </summary>
		/// <param name="R"></param>
		/// <returns></returns>
		public static DSR FromDataRow(DataRow R)
		{
			// A null row gives an empty bill with ID 0. A missing column or a bad conversion gives
			// null.
			try
			{
				if (R == null)
				{
					return new();
				}
				// All fields are checked against DBNull inline, except DSR_DSNID, which goes
				// through WalkaZNullami.Long2Long. Its null handling is whatever that helper does.
				// Unset dates become DateTime.MinValue.
				return new()
				{
					DSR_ID = R["DSR_ID"] != DBNull.Value ? Convert.ToInt64(R["DSR_ID"]) : 0L,
					DSR_NrRachunku = R["DSR_NrRachunku"] != DBNull.Value ? Convert.ToInt32(R["DSR_NrRachunku"]) : 0,
					DSR_NrDzienny = R["DSR_NrDzienny"] != DBNull.Value ? Convert.ToInt16(R["DSR_NrDzienny"]) : (short)0,
					DSR_NrNaWynos = R["DSR_NrNaWynos"] != DBNull.Value ? Convert.ToInt16(R["DSR_NrNaWynos"]) : (short)0,
					DSR_Opis = R["DSR_Opis"] != DBNull.Value ? R["DSR_Opis"].ToString() : string.Empty,
					DSR_TORID = R["DSR_TORID"] != DBNull.Value ? Convert.ToByte(R["DSR_TORID"]) : (byte)0,
					DSR_STOID = R["DSR_STOID"] != DBNull.Value ? Convert.ToInt32(R["DSR_STOID"]) : 0,
					DSR_DataOtwarcia = R["DSR_DataOtwarcia"] != DBNull.Value ? Convert.ToDateTime(R["DSR_DataOtwarcia"]) : DateTime.MinValue,
					DSR_DataZamkniecia = R["DSR_DataZamkniecia"] != DBNull.Value ? Convert.ToDateTime(R["DSR_DataZamkniecia"]) : DateTime.MinValue,
					DSR_DataOstatniejObslugi = R["DSR_DataOstatniejObslugi"] != DBNull.Value ? Convert.ToDateTime(R["DSR_DataOstatniejObslugi"]) : DateTime.MinValue,
					DSR_OPRID = R["DSR_OPRID"] != DBNull.Value ? Convert.ToInt32(R["DSR_OPRID"]) : 0,
					DSR_AdresDostawy = R["DSR_AdresDostawy"] != DBNull.Value ? R["DSR_AdresDostawy"].ToString() : string.Empty,
					DSR_OpisDostawy = R["DSR_OpisDostawy"] != DBNull.Value ? R["DSR_OpisDostawy"].ToString() : string.Empty,
					DSR_IloscGosci = R["DSR_IloscGosci"] != DBNull.Value ? Convert.ToDecimal(R["DSR_IloscGosci"]) : 0.0m,
					DSR_Telefon = R["DSR_Telefon"] != DBNull.Value ? R["DSR_Telefon"].ToString() : string.Empty,
					DSR_CzasZamowienia = R["DSR_CzasZamowienia"] != DBNull.Value ? Convert.ToDateTime(R["DSR_CzasZamowienia"]) : DateTime.MinValue,
					DSR_CzasPrzygotowania = R["DSR_CzasPrzygotowania"] != DBNull.Value ? Convert.ToDateTime(R["DSR_CzasPrzygotowania"]) : DateTime.MinValue,
					DSR_CzasDostarczenia = R["DSR_CzasDostarczenia"] != DBNull.Value ? Convert.ToDateTime(R["DSR_CzasDostarczenia"]) : DateTime.MinValue,
					DSR_TS = R["DSR_TS"] != DBNull.Value ? Convert.ToInt64(R["DSR_TS"]) : 0L,
					DSR_DSNID = WalkaZNullami.Long2Long(R["DSR_DSNID"]),
				};
			}
			catch (Exception)
			{
				// Callers have to tell a null result apart from an empty bill.
				return null;
			}
		}
	}
}
