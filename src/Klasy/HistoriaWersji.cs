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
        /// This is declared without override, so it hides object.ToString. The pipe format is
        /// produced only when the call is made through a HistoriaWersji reference. Seconds are
        /// dropped, so a round trip loses them.
        /// </summary>
        public string ToString()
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

            // Wersja is set before the date is checked. A false result can therefore leave the new
            // version next to the old date.
            Wersja = parts[0];

            // TryParse uses the current culture, so whether the "yyyy.MM.dd" form written above is
            // read back depends on the device settings.
            if (!DateTime.TryParse(parts[1], out DateTime d))
            {
                return false;
            }
            else
            {
                Data = d;
            }

            return true;
        }
    }
}
