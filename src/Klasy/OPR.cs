using System;
using System.Data;

namespace SelteNex.Klasy
{
	/// <summary>
	/// Operatorzy.
	/// </summary>
	public class OPR
	{
		/// <summary>
		/// Numeryczny identyjfikator OPR.
		/// </summary>
		public int OPR_ID { get; set; }
		/// <summary>
		/// Nazwisko.
		/// </summary>
		public string OPR_Nazwisko { get; set; } = string.Empty;
		/// <summary>
		/// Imię.
		/// </summary>
		public string OPR_Imie { get; set; } = string.Empty;
		/// <summary>
		/// Skrót.
		/// </summary>
		public string OPR_Skrot { get; set; } = string.Empty;
		/// <summary>
		/// Karta.
		/// </summary>
		public string OPR_Karta { get; set; } = string.Empty;
		/// <summary>
		/// PIN.
		/// </summary>
		public int OPR_PIN { get; set; }
		/// <summary>
		/// OPGID.
		/// </summary>
		public int OPR_OPGID { get; set; }
		/// <summary>
		/// Timestamp.
		/// </summary>
		public long OPR_Timestamp { get; set; }
		/// <summary>
		/// Stwórz obiekt klasy "OPR" z wiersza DataRow (np pyatego z bazy danych).
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public static OPR FromDataRow(DataRow row)
		{
			// A null row gives an empty operator with ID 0 and PIN 0. A missing column or a
			// non-numeric PIN or ID gives null.
			try
			{
				if (row == null)
				{
					return new OPR();
				}
				return new OPR
				{
					OPR_ID = row["OPR_ID"] != DBNull.Value ? Convert.ToInt32(row["OPR_ID"]) : 0,
					OPR_Nazwisko = row["OPR_Nazwisko"] != DBNull.Value ? Convert.ToString(row["OPR_Nazwisko"]) : string.Empty,
					OPR_Imie = row["OPR_Imie"] != DBNull.Value ? Convert.ToString(row["OPR_Imie"]) : string.Empty,
					OPR_Skrot = row["OPR_Skrot"] != DBNull.Value ? Convert.ToString(row["OPR_Skrot"]) : string.Empty,
					OPR_Karta = row["OPR_Karta"] != DBNull.Value ? Convert.ToString(row["OPR_Karta"]) : string.Empty,
					OPR_PIN = row["OPR_PIN"] != DBNull.Value ? Convert.ToInt32(row["OPR_PIN"]) : 0,
					OPR_OPGID = row["OPR_OPGID"] != DBNull.Value ? Convert.ToInt32(row["OPR_OPGID"]) : 0,
					OPR_Timestamp = row["OPR_Timestamp"] != DBNull.Value ? Convert.ToInt64(row["OPR_Timestamp"]) : 0,
				};
			}
			catch (Exception)
			{
				// The exception is dropped, and callers must check for null.
				return null;
			}
		}
	}
}
