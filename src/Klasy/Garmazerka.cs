namespace SelteNex.Klasy
{
    /// <summary>
    /// Stan artykułu garmażerki (wiersz fnSXA_ListaDlaNowegoKDS, czytany z JSON).
    /// </summary>
    public class Garmazerka
    {
        public int SXA_ARTID { get; set; }
        public string ART_Nazwa { get; set; }
        public string KAT_Nazwa { get; set; }
        public decimal SXA_Ilosc { get; set; }
    }
}
