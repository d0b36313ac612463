namespace SelteNex.Klasy
{
	using System.Data;

	/// <summary>
	/// Jednostka miary.
	/// </summary>
	public class JEM
	{
		/// <summary>
		/// JEM ID.
		/// </summary>
		public byte JEM_ID { get; set; }
		/// <summary>
		/// JEM nazwa.
		/// </summary>
		public string JEM_Nazwa { get; set; } = string.Empty;
		/// <summary>
		/// JEM timestamp.
		/// </summary>
		public long JEM_Timestamp { get; set; }
		/// <summary>
		/// There is no null check or try here. A null row or a missing column throws. JEM_ID is a
		/// byte, so the IDs read here must fit in 0..255.
		/// </summary>
		public static JEM FromDataRow(DataRow row)
		{
			return new JEM
			{
				JEM_ID = WalkaZNullami.Byte2Byte(row["JEM_ID"]),
				JEM_Nazwa = WalkaZNullami.String2String(row["JEM_Nazwa"]),
				JEM_Timestamp = WalkaZNullami.Long2Long(row["JEM_Timestamp"])
			};
		}
	}
}
