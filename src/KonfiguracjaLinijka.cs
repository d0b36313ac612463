namespace SelteNex
{
    /// <summary>
    /// Jedna linijka konfiguracji ogólnej: klucz (wartość EnumDefinicjaLinijkiKonfiguracji) i tekst.
    /// </summary>
    public class KonfiguracjaLinijka
    {
        public int Id { get; }
        public string Dane { get; set; }

        public KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji Definicja, string dane)
        {
            Id = (byte)Definicja;
            Dane = dane;
        }
    }
}
