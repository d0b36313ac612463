using System.Globalization;

namespace SelteNex;

public static class KDS_Narzedzia
{
    /// <summary>
    /// Expects six hex digits after an optional leading '#', as in "#1B313D"; shorter text throws
    /// and an empty string throws on the first character check. Returns black or white text,
    /// whichever is more readable.
    /// </summary>
    public static string PickTextColorBasedOnBgColorSimple(string bgColor)
    {
        string Hex = ((bgColor.ToCharArray()[0] != '#') ? bgColor : bgColor.Substring(1));
        int R = int.Parse(Hex.Substring(0, 2), NumberStyles.HexNumber);
        int G = int.Parse(Hex.Substring(2, 2), NumberStyles.HexNumber);
        int B = int.Parse(Hex.Substring(4, 2), NumberStyles.HexNumber);
        // Weighted brightness with a 186 threshold. For "#FAFF00": 250*0.299 + 255*0.587 + 0 =
        // 224.4, above 186, so black text is chosen; for "#1B313D" the result is about 44, so
        // white is chosen.
        if (R * 0.299 + G * 0.587 + B * 0.114 > 186.0)
        {
            return "#000000";
        }
        return "#FFFFFF";
    }

       

    public static decimal ZaokraglenieKwoty(decimal Kwota)
    {
        // Banker's rounding: with two decimal places 2.345 becomes 2.34 and 2.355 becomes 2.36.
        return Math.Round(Kwota, Wyswietlanie.IloscCyfrDziesietnychDlaKwot, MidpointRounding.ToEven);
    }
    /// <summary>
    /// The text is returned unchanged; going over 50 characters is only reported through CzyBlad.
    /// </summary>
    public static string ZamienNaString50(string przyszla, out bool CzyBlad)
    {
        CzyBlad = false;
        if (przyszla.Length > 50)
        {
            CzyBlad = true;
        }
        return przyszla;
    }

    /// <summary>
    /// The "#.###" format drops a zero integer part, so it is added back. For example, 0.5 gives
    /// ".5" and then "0.5", while -0.25 gives "0.25" and then "-0.25".
    /// </summary>
    public static string IloscDecimalToString(decimal Ilosc)
    {
        string tenstr;
        //specjalny formatowany dla liczb wiekszycg od zera i mniejszych od jeden
        if (Ilosc < 0)
        {
            // Formatting the absolute value keeps the minus sign out of the result, so it is added
            // exactly once at the end.
            tenstr = (Ilosc * -1).ToString("#.###");
        }
        else
        {
            // Zero formats as an empty string and then becomes "0" through the step below.
            tenstr = Ilosc.ToString("#.###");
        }
        if (Ilosc < 1 && Ilosc > -1)
        {
            tenstr = "0" + tenstr;
        }
        if (Ilosc < 0)
        {
            tenstr = "-" + tenstr;
        }
        return tenstr;
    }

    /// <summary>
    /// The "C2" format follows the current culture's currency symbol and placement. The "0" for
    /// amounts between -1 and 1 is prefixed only when that text lacks it before the decimal separator.
    /// </summary>
    public static string KwotaDecimalToString(decimal Kwota)
    {
        string tenstr;
        //specjalny formatowany dla liczb wiekszycg od zera i mniejszych od jeden
        if (Kwota < 0)
        {
            tenstr = (Kwota * -1).ToString("C2");
        }
        else
        {
            tenstr = Kwota.ToString("C2");
        }
        if (Kwota < 1 && Kwota > -1 && !tenstr.Contains("0" + System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator))
        {
            tenstr = "0" + tenstr;
        }
        if (Kwota < 0)
        {
            tenstr = "-" + tenstr;
        }
        return tenstr;
    }
}
