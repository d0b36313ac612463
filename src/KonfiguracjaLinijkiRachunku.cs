/*
 * Adds to the shared field settings the line slot number and the line field shown there; parsing
 * text goes through the base ZTekstu.
 */
namespace SelteNex
{
    /// <summary>
    /// Jedno z 12 pól linijki rachunku.
    /// </summary>
    public class KonfiguracjaLinijkiRachunku : KonfiguracjaPolaRachunku
    {
        public byte PozycjaLinijki { get; set; }
        public EnumPozycjeLinijekRachunku DefinicjaLinijki { get; set; }

        public static KonfiguracjaLinijkiRachunku FromStringData(string data) => ZTekstu<KonfiguracjaLinijkiRachunku>(data);
    }
}
