using KDS.Tests.Pomoc;
using SelteNex;
using Xunit;

namespace KDS.Tests;

// Issue 13: WAGA writes the weight from the USB scale (KDS_WAGA) to the selected line of a weighed article; COFNIJ restores it.
[Collection("Stan aplikacji")]
public class WagaTests
{
    // The main screen with Pizza Capri (line 1) weighed, a CAS scale chosen and KDS_WAGA as given ("": none attached).
    private static Host Uruchom(Baza B, string Waga)
    {
        B.Wykonaj(EkranGlownyTests.Dane + "UPDATE ART_Artykuly SET ART_CzyWazony = true WHERE ART_ID = 1;");
        EkranGlownyTests.Ustawienia(B, (EnumDefinicjaLinijkiKonfiguracji.RodzajWagi, "CAS"));
        var Host = new Host(Android.App.Application.KatalogDanych, new Dictionary<string, string> { ["KDS_WAGA"] = Waga });
        Host.CzekajNa("\"Zupa\"");
        return Host;
    }

    private static object Ilosc(Baza B) => B.Wartosc("SELECT DSL_Ilosc FROM DSL_DokumentySprzedazyLinijki WHERE DSL_ID = 1");

    [Fact]
    public void Waga_WpisujeWageZaznaczonejLinijki_CofnijPrzywraca()
    {
        using var B = new Baza();
        using var Host = Uruchom(B, "1.250");
        Host.Wyslij("tap Pizza Capri");
        Assert.Contains("TOAST: Pomyślnie zapisano wagę", Host.Wyslij("tap WAGA") + Host.CzekajNa("TOAST"));
        Assert.Equal(1.250m, Ilosc(B));
        Assert.Contains("#pole3 \"1.25\"", Host.Wyslij("dump"));

        Host.Wyslij("tap COFNIJ");
        Assert.Equal(1.000m, Ilosc(B));
        Assert.DoesNotContain("1.25", Host.CzekajAzZniknie("1.25"));
    }

    [Fact]
    public void Waga_ArtykulNiewazony_IBrakWagi()
    {
        using var B = new Baza();
        using var Host = Uruchom(B, "");
        Host.Wyslij("tap Zupa");
        Assert.Contains("TOAST: Ten artykuł nie jest ważony", Host.Wyslij("tap WAGA"));
        Host.Wyslij("tap Zupa");
        Host.Wyslij("tap Pizza Capri");
        Assert.Contains("TOAST: Błąd odczytu wagi", Host.Wyslij("tap WAGA") + Host.CzekajNa("TOAST"));
        Assert.Equal(1.000m, Ilosc(B));
    }
}
