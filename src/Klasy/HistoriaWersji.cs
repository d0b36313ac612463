using System;

namespace SelteNex.Klasy
{
    /// <summary>
    /// Stores one version-history entry as "Wersja|yyyy.MM.dd HH:mm" and reads it back.
    /// </summary>
    public class HistoriaWersji
    {
        public string Wersja { get; set; }

        public DateTime Data { get; set; }

        /// <summary>
        /// Seconds are dropped, so a round trip loses them.
        /// </summary>
        public override string ToString()
        {
            return Wersja + "|" + Data.ToString("yyyy.MM.dd HH:mm");
        }
        /// <summary>
        /// Returns false on bad input instead of throwing. A null string still throws from Split.
        /// </summary>
        public bool FromString(string s)
        {
            string[] parts = s.Split('|');
            // A version text that itself contains '|' gives three or more parts and is rejected.
            // So does an empty string, which splits into one part.
            if (parts.Length != 2) return false;

            // TryParse uses the current culture, so whether the "yyyy.MM.dd" form written above is
            // read back depends on the device settings.
            if (!DateTime.TryParse(parts[1], out DateTime d))
            {
                return false;
            }
            else
            {
                // Wersja is set only with its date, so a false result leaves both as they were.
                Wersja = parts[0];
                Data = d;
            }

            return true;
        }
    }
}
