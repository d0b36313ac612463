/*
 * Maps a theme and a named color slot to a color string, either "#RRGGBB" or empty. DajKolor picks
 * one of four private lookup methods by theme, and each one is a flat switch over
 * EnumKoloryAplikacji that returns literal values. Nothing is cached or shared, so every call runs
 * the switch again. Any theme or slot without a case yields string.Empty. The three Font slots
 * return that same value in every theme, so a caller cannot tell an unmapped slot from an empty
 * one.
 */
using Android.App;
using Android.Widget;
using Com.Google.Android.Flexbox;

namespace SelteNex;


public static class KoloryAplikacji
{
    /// <summary>
    /// The theme comes with each call, because the class keeps no current theme. For example,
    /// DajKolor(JasnyMotyw, KolorZatwierdz) goes to MotywJasny and returns "#71C6F3", while the
    /// same slot under CiemnyMotyw returns "#1B313D".
    /// </summary>
    public static string DajKolor(EnumMotywyAplikacji Motyw, EnumKoloryAplikacji CzegoKolor)
    {
        switch (Motyw)
        {
            case EnumMotywyAplikacji.CiemnyMotyw:
                return MotywCiemny(CzegoKolor);
            case EnumMotywyAplikacji.JasnyMotyw:
                return MotywJasny(CzegoKolor);
            case EnumMotywyAplikacji.Pastel:
                return MotywPastel(CzegoKolor);
            case EnumMotywyAplikacji.HighContrast:
                return MotywWysokiegoKontrastu(CzegoKolor);
            // A theme outside the four handled cases returns string.Empty for every slot instead
            // of falling back to another theme. An empty result passed to
            // KDS_Narzedzia.PickTextColorBasedOnBgColorSimple throws, because that method reads
            // the first character without checking the length.
            default:
                return string.Empty;

        }
    }

    /// <summary>
    /// Many slots here share "#191221", including KolorTlaAplikacji and every slot from KolorMenu
    /// through KolorHoveru, so changing that shade means editing each case separately.
    /// </summary>
    static string MotywWysokiegoKontrastu(EnumKoloryAplikacji CzegoKolor)
    {
        switch (CzegoKolor)
        {
            case EnumKoloryAplikacji.KolorTlaCalosci:
                return "#000000";
            case EnumKoloryAplikacji.KolorHeaderaSumy:
                return "#191221";
            case EnumKoloryAplikacji.KolorTlaAplikacji:
                return "#191221";
            case EnumKoloryAplikacji.KolorTlaSumy:
                return "#191221";
            case EnumKoloryAplikacji.KolorTlaRachunku:
                return "#191221";
            // Here the list background is "#000000" and the list font is "#FFFFFF". The other
            // three themes invert this pair, with a "#FFFFFF" background and a "#000000" font.
            case EnumKoloryAplikacji.KolorTlaListyRachunku:
                return "#000000"; 
            case EnumKoloryAplikacji.KolorFontuRachunku:
                return "#FAFF00";
            case EnumKoloryAplikacji.KolorFontuListyRachunku:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorFontuMenuDolnego:
                return "#FAFF00";
            case EnumKoloryAplikacji.KolorFontuAplikacji:
                return "#FAFF00";
            case EnumKoloryAplikacji.KolorFontuSumy:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorTlaToolbara:
                return "#7309A9";
            case EnumKoloryAplikacji.KolorTlaIkonek:
                return "#FAFF00";
            case EnumKoloryAplikacji.KolorNapisuHoveru:
                return "#F982FF";
            // KolorPrzerywnika is empty only in this theme; the other three return a hex value for
            // it. Code that parses the result must therefore handle an empty string here as well
            // as for the Font slots.
            case EnumKoloryAplikacji.KolorPrzerywnika:
                return "";
            case EnumKoloryAplikacji.KolorIkonySpinnera:
                return "#FAFF00";
            case EnumKoloryAplikacji.KolorNapisuTylkoDolnychButtonow:
                return "#43FFFF";
            case EnumKoloryAplikacji.KolorIkonekMenuDolnego:
                return "#43FFFF";
            // The two KolorHK slots have cases only in this theme, so under the other three themes
            // they reach the default and come back empty. KolorHKNiebieski is written in lowercase
            // hex, which int.Parse with NumberStyles.HexNumber, as used in KDS_Narzedzia, accepts
            // the same as uppercase.
            case EnumKoloryAplikacji.KolorHKNiebieski:
                return "#71c6f3";
            case EnumKoloryAplikacji.KolorHKCzerwony:
                return "#EC3838";
            // The three Font slots return an empty string in all four themes, so they behave
            // exactly like an unmapped slot.
            case EnumKoloryAplikacji.FontRachunkuGlownePozycje:
                return "";
            case EnumKoloryAplikacji.FontSumy:
                return "";
            case EnumKoloryAplikacji.FontRachunkuReceptura:
                return "";
            case EnumKoloryAplikacji.KolorIkonySpinneraHover:
                return "#F982FF";
            case EnumKoloryAplikacji.KolorTlaNaglowkaListyPrzeplatanej:
                return "#330449";
            case EnumKoloryAplikacji.KolorMenu:
                return "#191221";
            case EnumKoloryAplikacji.KolorLewo:
                return "#191221";
            case EnumKoloryAplikacji.KolorCofnijOperacje:
                return "#191221";
            case EnumKoloryAplikacji.KolorPokazRecepture:
                return "#191221";
            case EnumKoloryAplikacji.KolorOdczytajWage:
                return "#191221";
            case EnumKoloryAplikacji.KolorZatwierdz:
                return "#191221";
            case EnumKoloryAplikacji.KolorPrzelaczNaZamowieniaWykonane:
                return "#191221";
            case EnumKoloryAplikacji.KolorPrawo:
                return "#191221";
            case EnumKoloryAplikacji.KolorZmienMotyw:
                return "#191221";
            case EnumKoloryAplikacji.KolorHoveru:
                return "#191221";
            // Both item colors are dark. For "#3F3F3F" each channel is 0x3F = 63, so the weighted
            // sum in PickTextColorBasedOnBgColorSimple is 63, under its 186 threshold. That helper
            // would therefore pick "#FFFFFF", the same value as KolorTekstuListyPrzeplatanej here.
            case EnumKoloryAplikacji.PierwszyKolorItemuListyPrzeplatanej:
                return "#000000";
            case EnumKoloryAplikacji.DrugiKolorItemuListyPrzeplatanej:
                return "#3F3F3F";
            case EnumKoloryAplikacji.KolorTekstuListyPrzeplatanej:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorTekstuNaglowkaListyPrzeplatanej:
                return "#FAFF00";
            case EnumKoloryAplikacji.KolorPomiedzyPolamiWEdycjiRachunku:
                return "#F982FF";
            case EnumKoloryAplikacji.KolorTlaListyPrzeplatanej:
                return "#FAFF00";
            case EnumKoloryAplikacji.KolorTlaCalosciGarmazerka:
                return "#000000";
            case EnumKoloryAplikacji.KolorTlaIkonGarmazerka:
                return "#FAFF00";
            // Any slot without a case here, including any enum member not listed, returns
            // string.Empty.
            default:
                return string.Empty;

        }
    }

    /// <summary>
    /// The dark theme gives KolorTlaAplikacji, KolorTlaSumy and every slot from KolorMenu through
    /// KolorIkonySpinneraHover the same "#1B313D". The Fontu slots for the bottom menu, the
    /// application and the sum use "#FFFFFF".
    /// </summary>
    static string MotywCiemny(EnumKoloryAplikacji CzegoKolor)
    {
        switch (CzegoKolor)
        {
            case EnumKoloryAplikacji.KolorTlaCalosci:
                return "#1C282E";
            case EnumKoloryAplikacji.KolorHeaderaSumy:
                return "#81A2B5";
            case EnumKoloryAplikacji.KolorTlaAplikacji:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorTlaSumy:
                return "#1B313D";
            // KolorTlaRachunku is "#EC3838" here and in the light and pastel themes, with
            // KolorFontuRachunku "#000000". The high-contrast theme instead uses "#191221" with
            // "#FAFF00" and returns "#EC3838" for KolorHKCzerwony.
            case EnumKoloryAplikacji.KolorTlaRachunku:
                return "#EC3838";
            case EnumKoloryAplikacji.KolorTlaListyRachunku:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorFontuRachunku:
                return "#000000";
            case EnumKoloryAplikacji.KolorFontuListyRachunku:
                return "#000000";
            case EnumKoloryAplikacji.KolorFontuMenuDolnego:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorFontuAplikacji:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorFontuSumy:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorTlaToolbara:
                return "#05405A";
            case EnumKoloryAplikacji.KolorTlaIkonek:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorNapisuHoveru:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorPrzerywnika:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorIkonySpinnera:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorNapisuTylkoDolnychButtonow:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorIkonekMenuDolnego:
                return "#FFFFFF";
            case EnumKoloryAplikacji.FontRachunkuGlownePozycje:
                return "";
            case EnumKoloryAplikacji.FontSumy:
                return "";
            case EnumKoloryAplikacji.FontRachunkuReceptura:
                return "";
            case EnumKoloryAplikacji.KolorMenu:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorLewo:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorCofnijOperacje:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorPokazRecepture:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorOdczytajWage:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorZatwierdz:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorPrzelaczNaZamowieniaWykonane:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorPrawo:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorZmienMotyw:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorIkonySpinneraHover:
                return "#1B313D";
            // For "#CCD3D9" the weighted sum in PickTextColorBasedOnBgColorSimple is 204·0.299 +
            // 211·0.587 + 217·0.114 ≈ 209.6, above 186, so that helper would choose "#000000". The
            // explicit KolorNapisuHoveru value in this theme is "#1B313D".
            case EnumKoloryAplikacji.KolorHoveru:
                return "#CCD3D9";
            case EnumKoloryAplikacji.KolorPomiedzyPolamiWEdycjiRachunku:
                return "#6A8595";
            // PierwszyKolorItemuListyPrzeplatanej shares "#6A8595" with
            // KolorPomiedzyPolamiWEdycjiRachunku. That second slot has the same value in the dark,
            // light and pastel themes.
            case EnumKoloryAplikacji.PierwszyKolorItemuListyPrzeplatanej:
                return "#6A8595";
            case EnumKoloryAplikacji.DrugiKolorItemuListyPrzeplatanej:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorTekstuNaglowkaListyPrzeplatanej:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorTekstuListyPrzeplatanej:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorTlaListyPrzeplatanej:
                return "#1C282E";
            case EnumKoloryAplikacji.KolorTlaNaglowkaListyPrzeplatanej:
                return "#1C282E";
            // The two Garmazerka slots reuse values already in this theme: "#1C282E" as for
            // KolorTlaCalosci and "#CCD3D9" as for KolorHoveru.
            case EnumKoloryAplikacji.KolorTlaCalosciGarmazerka:
                return "#1C282E";
            case EnumKoloryAplikacji.KolorTlaIkonGarmazerka:
                return "#CCD3D9";
            default:
                return string.Empty;

        }
    }

    static string MotywJasny(EnumKoloryAplikacji CzegoKolor)
    {
        switch (CzegoKolor)
        {
            case EnumKoloryAplikacji.KolorTlaCalosci:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorHeaderaSumy:
                return "#81A2B5";
            case EnumKoloryAplikacji.KolorTlaAplikacji:
                return "#EDEEEE";
            case EnumKoloryAplikacji.KolorTlaSumy:
                return "#EDEEEE";
            case EnumKoloryAplikacji.KolorTlaRachunku:
                return "#EC3838";
            case EnumKoloryAplikacji.KolorTlaListyRachunku:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorFontuRachunku:
                return "#000000";
            case EnumKoloryAplikacji.KolorFontuListyRachunku:
                return "#000000";
            case EnumKoloryAplikacji.KolorFontuMenuDolnego:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorFontuAplikacji:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorFontuSumy:
                return "#1B313D";
            // For "#71C6F3" the weighted sum is 113·0.299 + 198·0.587 + 243·0.114 ≈ 177.7, below
            // 186, so PickTextColorBasedOnBgColorSimple would pick "#FFFFFF". The font slots here
            // return "#1B313D" instead.
            case EnumKoloryAplikacji.KolorTlaToolbara:
                return "#71C6F3";
            case EnumKoloryAplikacji.KolorTlaIkonek:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorNapisuHoveru:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorPrzerywnika:
                return "#6A8595";
            // KolorIkonySpinnera and KolorIkonySpinneraHover both return "#05405A" here, so the
            // two slots give the same color in this theme. The pastel theme does the same with
            // "#1B313D", while the dark and high-contrast themes return different values for the
            // two.
            case EnumKoloryAplikacji.KolorIkonySpinnera:
                return "#05405A";
            case EnumKoloryAplikacji.KolorNapisuTylkoDolnychButtonow:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorIkonekMenuDolnego:
                return "#1B313D";
            case EnumKoloryAplikacji.FontRachunkuGlownePozycje:
                return "";
            case EnumKoloryAplikacji.FontSumy:
                return "";
            case EnumKoloryAplikacji.FontRachunkuReceptura:
                return "";
            case EnumKoloryAplikacji.KolorMenu:
                return "#EDEEEE";
            case EnumKoloryAplikacji.KolorLewo:
                return "#EDEEEE";
            // In this theme KolorCofnijOperacje ("#FF778E") and KolorZatwierdz ("#71C6F3") differ
            // from the "#EDEEEE" of the other slots from KolorMenu through KolorZmienMotyw.
            // KolorZatwierdz shares its value with KolorTlaToolbara, KolorHoveru and
            // KolorTlaIkonGarmazerka.
            case EnumKoloryAplikacji.KolorCofnijOperacje:
                return "#FF778E";
            case EnumKoloryAplikacji.KolorPokazRecepture:
                return "#EDEEEE";
            case EnumKoloryAplikacji.KolorOdczytajWage:
                return "#EDEEEE";
            case EnumKoloryAplikacji.KolorZatwierdz:
                return "#71C6F3";
            case EnumKoloryAplikacji.KolorPrzelaczNaZamowieniaWykonane:
                return "#EDEEEE";
            case EnumKoloryAplikacji.KolorPrawo:
                return "#EDEEEE";
            case EnumKoloryAplikacji.KolorZmienMotyw:
                return "#EDEEEE";
            case EnumKoloryAplikacji.KolorHoveru:
                return "#71C6F3";
            case EnumKoloryAplikacji.KolorIkonySpinneraHover:
                return "#05405A";
            case EnumKoloryAplikacji.KolorPomiedzyPolamiWEdycjiRachunku:
                return "#6A8595";
            case EnumKoloryAplikacji.PierwszyKolorItemuListyPrzeplatanej:
                return "#FFFFFF";
            case EnumKoloryAplikacji.DrugiKolorItemuListyPrzeplatanej:
                return "#EDEEEE";
            case EnumKoloryAplikacji.KolorTekstuListyPrzeplatanej:
                return "#000000";
            case EnumKoloryAplikacji.KolorTekstuNaglowkaListyPrzeplatanej:
                return "#000000";
            // The list and its header share the "#CCD3D9" background, with "#000000" text on both.
            case EnumKoloryAplikacji.KolorTlaListyPrzeplatanej:
                return "#CCD3D9";
            case EnumKoloryAplikacji.KolorTlaNaglowkaListyPrzeplatanej:
                return "#CCD3D9";
            case EnumKoloryAplikacji.KolorTlaCalosciGarmazerka:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorTlaIkonGarmazerka:
                return "#71C6F3";
            default:
                return string.Empty;

        }
    }

    /// <summary>
    /// The pastel theme is the only one whose KolorLewo and KolorPrawo differ from KolorMenu: both
    /// are "#809BCE", while KolorMenu is "#B8E0D2".
    /// </summary>
    static string MotywPastel(EnumKoloryAplikacji CzegoKolor)
    {
        switch(CzegoKolor)
        { 
            case EnumKoloryAplikacji.KolorTlaCalosci:
                return "#D6EADF";
            case EnumKoloryAplikacji.KolorHeaderaSumy:
                return "#81A2B5";
            case EnumKoloryAplikacji.KolorTlaAplikacji:
                return "#B8E0D2";
            case EnumKoloryAplikacji.KolorTlaSumy:
                return "#B8E0D2";
            // Here KolorTlaListyRachunku comes before KolorTlaRachunku, unlike in the other
            // themes. The order has no effect, because each case returns a constant.
            case EnumKoloryAplikacji.KolorTlaListyRachunku:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorTlaRachunku:
                return "#EC3838";
            case EnumKoloryAplikacji.KolorFontuRachunku:
                return "#000000";
            case EnumKoloryAplikacji.KolorFontuListyRachunku:
                return "#000000";
            case EnumKoloryAplikacji.KolorFontuMenuDolnego:
                return "#1C282E";
            case EnumKoloryAplikacji.KolorFontuAplikacji:
                return "#1C282E";
            case EnumKoloryAplikacji.KolorFontuSumy:
                return "#1C282E";
            case EnumKoloryAplikacji.KolorTlaToolbara:
                return "#EAC4D5";
            case EnumKoloryAplikacji.KolorTlaIkonek:
                return "#1C282E";
            case EnumKoloryAplikacji.KolorNapisuHoveru:
                return "#1C282E";
            case EnumKoloryAplikacji.KolorPrzerywnika:
                return "#1C282E";
            case EnumKoloryAplikacji.KolorIkonySpinnera:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorNapisuTylkoDolnychButtonow:
                return "#1C282E";
            case EnumKoloryAplikacji.KolorIkonekMenuDolnego:
                return "#1C282E";
            case EnumKoloryAplikacji.FontRachunkuGlownePozycje:
                return "";
            case EnumKoloryAplikacji.FontSumy:
                return "";
            case EnumKoloryAplikacji.FontRachunkuReceptura:
                return "";
            case EnumKoloryAplikacji.KolorMenu:
                return "#B8E0D2";
            case EnumKoloryAplikacji.KolorLewo:
                return "#809BCE";
            case EnumKoloryAplikacji.KolorCofnijOperacje:
                return "#EAC4D5";
            case EnumKoloryAplikacji.KolorPokazRecepture:
                return "#B8E0D2";
            case EnumKoloryAplikacji.KolorOdczytajWage:
                return "#B8E0D2";
            // KolorZatwierdz "#95B8D1" equals KolorTlaIkonGarmazerka, just as both are "#71C6F3"
            // in the light theme.
            case EnumKoloryAplikacji.KolorZatwierdz:
                return "#95B8D1";
            case EnumKoloryAplikacji.KolorPrzelaczNaZamowieniaWykonane:
                return "#B8E0D2";
            case EnumKoloryAplikacji.KolorPrawo:
                return "#809BCE";
            case EnumKoloryAplikacji.KolorZmienMotyw:
                return "#B8E0D2";
            case EnumKoloryAplikacji.KolorHoveru:
                return "#EAC4D5";
            case EnumKoloryAplikacji.KolorIkonySpinneraHover:
                return "#1B313D";
            case EnumKoloryAplikacji.KolorPomiedzyPolamiWEdycjiRachunku:
                return "#6A8595";
            case EnumKoloryAplikacji.PierwszyKolorItemuListyPrzeplatanej:
                return "#FFFFFF";
            case EnumKoloryAplikacji.DrugiKolorItemuListyPrzeplatanej:
                return "#D6EADF";
            case EnumKoloryAplikacji.KolorTekstuNaglowkaListyPrzeplatanej:
                return "#000000";
            case EnumKoloryAplikacji.KolorTlaNaglowkaListyPrzeplatanej:
                return "#B8E0D2";
            case EnumKoloryAplikacji.KolorTekstuListyPrzeplatanej:
                return "#000000";
            case EnumKoloryAplikacji.KolorTlaListyPrzeplatanej:
                return "#B8E0D2";
            // This is the only theme where KolorTlaCalosciGarmazerka differs from KolorTlaCalosci:
            // "#FFFFFF" against "#D6EADF". The other three themes return the same value for both
            // slots.
            case EnumKoloryAplikacji.KolorTlaCalosciGarmazerka:
                return "#FFFFFF";
            case EnumKoloryAplikacji.KolorTlaIkonGarmazerka:
                return "#95B8D1";
            default:
                return string.Empty;

        }
    }
}
