namespace SelteNex.Klasy
{
    /// <summary>
    /// Pozycja receptury artykułu (wiersz fnRELPobierzRecepturyLinijki, czytany z JSON).
    /// </summary>
    public class Receptura
    {
        public string ART_Nazwa { get; set; }
        public decimal REL_Ilosc { get; set; }
        /// <summary>
        /// Jednostka miary zawartości składnika.
        /// </summary>
        public string JMZ { get; set; }
    }
}
