/*
 * Adds a header place number and the header field placed there to the shared field settings,
 * parsed by the base ZTekstu.
 */
namespace SelteNex
{
    /// <summary>
    /// Jedno z 12 miejsc nagłówka rachunku.
    /// </summary>
    public class KonfiguracjaRachunku : KonfiguracjaPolaRachunku
    {
        public int PozycjaRachunku { get; set; }
        public EnumPozycjeRachunku DefinicjaRachunku { get; set; }

        public static KonfiguracjaRachunku FromStringData(string data) => ZTekstu<KonfiguracjaRachunku>(data);
    }
}
