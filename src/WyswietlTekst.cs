/*
 * Maps numeric status and type identifiers to fixed Polish display labels through two switch
 * statements; an identifier with no case returns an empty string rather than throwing.
 */
namespace SelteNex
{
    public static class WyswietlTekst
    {
        /// <summary>
        /// Status ids run from 1 to 12 without gaps, so 0, negatives and anything above 12 get an
        /// empty label.
        /// </summary>
        public static string WyswietlDLSOPIS(int DLSID)
        {
            switch (DLSID)
            {
                case 1:
                    return "Niezamówiony";
                case 2:
                    return "Oczekuje";
                case 3:
                    return "Zamówiony";
                case 4:
                    return "Wydrukowany bon";
                case 5:
                    return "W produkcji";
                case 6:
                    return "Produkcja zakończona";
                case 7:
                    return "Do odebrania";
                case 8:
                    return "Zatwierdzono wołanie wydawki";
                case 9:
                    return "Wydany";
                case 10:
                    return "Podany klientowi";
                case 11:
                    return "Zatwierdzono podanie";
                case 12:
                    return "Usunięty";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Type ids are sparse: only 1 to 3, 8 to 12 and 30 have labels, so 4 or 29, for example,
        /// return empty.
        /// </summary>
        public static string WyswietlDLTOPIS(int DLTID)
        {
            switch (DLTID)
            {
                case 1:
                    return "Standard";
                case 2:
                    return "Zestaw";
                case 3:
                    return "Pizza";
                case 8:
                    return "Dowóz";
                case 9:
                    return "Tip";
                case 10:
                // Ids 10 and 11 fall through to share one label.
                case 11:
                    return "Auto";
                case 12:
                    return "Opakowanie";
                case 30:
                    return "OpenFood";
                default:
                    return string.Empty;
            }
        }
    }
}
