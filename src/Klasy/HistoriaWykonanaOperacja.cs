/*
 * Holds, read-only from construction, an operation's kind, the line's DSLID and the weight and DLS
 * id that line had before, for an undo to put back.
 */
using SelteNex.Enumeratory;

namespace SelteNex.Klasy
{
    /// <summary>
    /// Stan linijki sprzed operacji, przywracany przez OperacjeKDS.CofnijOperacje.
    /// </summary>
    public class HistoriaWykonanaOperacja
    {
        public EnumRodzajOperacjiHistorycznej Rodzaj { get; }
        public long DSLID { get; }
        public decimal StaraWaga { get; }
        public byte StareDLSID { get; }

        public HistoriaWykonanaOperacja(EnumRodzajOperacjiHistorycznej rodzaj, long dslId, decimal staraWaga, byte stareDlsId)
        {
            Rodzaj = rodzaj;
            DSLID = dslId;
            StaraWaga = staraWaga;
            StareDLSID = stareDlsId;
        }
    }
}
