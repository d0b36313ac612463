/*
 * Maps a DataRow onto a CTL record, turning DBNull columns into 0 or an empty string.
 */
using System;
using System.Data;

namespace SelteNex.Klasy
{
	public class CTL
	{
		public int CTL_ID { get; set; }
		public int CTL_Nr { get; set; }
		public string CTL_Nazwa { get; set; } = string.Empty;

		public string CTL_Skrot { get; set; } = string.Empty;

		public long CTL_Timestamp { get; set; }

		public static CTL FromDataRow(DataRow row)
		{
			try
			{
				// A null row gives an all-default CTL, not null.
				if (row == null)
				{
					return new CTL();
				}
				return new CTL
				{
					CTL_ID = row["CTL_ID"] != DBNull.Value ? Convert.ToInt32(row["CTL_ID"]) : 0,
					CTL_Nazwa = row["CTL_Nazwa"] != DBNull.Value ? Convert.ToString(row["CTL_Nazwa"]) : string.Empty,
					CTL_Nr = row["CTL_Nr"] != DBNull.Value ? Convert.ToInt32(row["CTL_Nr"]) : 0,
					CTL_Skrot = row["CTL_Skrot"] != DBNull.Value ? Convert.ToString(row["CTL_Skrot"]) : string.Empty,
					CTL_Timestamp = row["CTL_Timestamp"] != DBNull.Value ? Convert.ToInt64(row["CTL_Timestamp"]) : 0,
				};
			}
			catch (Exception)
			{
				// Any conversion failure or missing column gives null, so callers must check for
				// null as well as for an empty record.
				return null;
			}
		}
	}
}
