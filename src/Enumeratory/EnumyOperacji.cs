/*
 * Two enums naming an operation on a line: status change or weight entry.
 */
namespace SelteNex.Enumeratory
{
    public enum EnumOperacjeNaLinijce
    {
        ZmienStatus,
        WpiszWage
    }

    public enum EnumRodzajOperacjiHistorycznej
    {
        ZmianaStatusu,
        ZmianaWagi
    }
}
