namespace SelteNex.Klasy
{
	using System;
	using System.Data;

	/// <summary>
	/// Stanowisko przygotowań.
	/// </summary>
	public class SSP
	{
		/// <summary>
		/// SSP ID.
		/// </summary>
		public int SSP_ID { get; set; }
		/// <summary>
		/// SSG ID.
		/// </summary>
		public int SSP_SSGID { get; set; }
		/// <summary>
		/// Numer grupy.
		/// </summary>
		public int SSG_Nr { get; set; }
		/// <summary>
		/// SSP nazwa.
		/// </summary>
		public string SSP_Nazwa { get; set; } = string.Empty;
		/// <summary>
		/// SSP skrot.
		/// </summary>
		public string SSP_Skrot { get; set; } = string.Empty;

		/// <summary>
		/// Stwórz obiekt klasy "SSP" z wiersza DataRow (np pyatego z bazy danych).
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public static SSP FromDataRow(DataRow row)
		{
			// A null row gives an empty station. A failure gives null.
			try
			{
				if (row == null)
				{
					return new SSP();
				}
				// SSP_SSGID is read from the column "SSG_ID", not an "SSP_" column. Together with
				// SSG_Nr, the row must come from a query that joins the group table.
				return new SSP
				{
					SSP_ID = row["SSP_ID"] != DBNull.Value ? Convert.ToInt32(row["SSP_ID"]) : 0,
					SSP_Nazwa = row["SSP_Nazwa"] != DBNull.Value ? row["SSP_Nazwa"].ToString() : string.Empty,
					SSP_Skrot = row["SSP_Skrot"] != DBNull.Value ? row["SSP_Skrot"].ToString() : string.Empty,
					SSP_SSGID = row["SSG_ID"] != DBNull.Value ? Convert.ToInt32(row["SSG_ID"]) : 0,
					SSG_Nr = row["SSG_Nr"] != DBNull.Value ? Convert.ToInt32(row["SSG_Nr"]) : 0,
				};
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
