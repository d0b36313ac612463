namespace SelteNex.Klasy
{
    /// <summary>
    /// Pozycja receptury artykułu (wiersz fnRELPobierzRecepturyLinijki, czytany z JSON).
    /// </summary>
    public class Receptura
    {
    }
}
