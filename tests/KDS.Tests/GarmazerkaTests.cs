using KDS.Tests.Pomoc;
using SelteNex;
using Xunit;

namespace KDS.Tests;

// Issue 14: with the setting on, the main screen lists the station's deli stock and sets an article's quantity.
[Collection("Stan aplikacji")]
public class GarmazerkaTests
{
    [Fact]
    public void Garmazerka_StanyZBazy_IloscUstawionaZListy()
    {
        using var B = new Baza();
        // Forty more articles make the list's JSON longer than the 2033 characters of one row.
        B.Wykonaj(EkranGlownyTests.Dane + """
            INSERT INTO SXA_StanyArtykulow (SXA_STAID, SXA_ARTID, SXA_Ilosc) VALUES (1, 3, 12), (1, 2, 3.5);
            INSERT INTO ART_Artykuly (ART_ID, ART_Nazwa) SELECT g, 'Sałatka ' || g FROM generate_series(10, 49) g;
            INSERT INTO SXA_StanyArtykulow (SXA_STAID, SXA_ARTID, SXA_Ilosc) SELECT 1, g, 1 FROM generate_series(10, 49) g;
            """);
        EkranGlownyTests.Ustawienia(B, (EnumDefinicjaLinijkiKonfiguracji.CzyWyswietlacGarmazerke, "true"));
        string Ilosc() => B.Wartosc("SELECT SXA_Ilosc::text FROM SXA_StanyArtykulow WHERE SXA_ARTID = 3").ToString();

        using var Host = new Host(Android.App.Application.KatalogDanych);
        var Lista = Host.CzekajNa("#TV_NazwaItem \"Zupa\"");
        foreach (var Tekst in new[] { "#TV_NazwaItem \"Frytki\"", "#TV_IloscItem \"12\"", "#TV_NazwaItem \"Zupa\"", "#TV_IloscItem \"3.5\"", "#TV_KategoriaItem \"Dania\"" })
            Assert.Contains(Tekst, Lista);

        // The first row is Frytki (the list goes by name).
        foreach (var Zle in new[] { "", "abc" })
        {
            Host.Wyslij("type editTextIloscGarmazerki " + Zle);
            Assert.Contains("TOAST: Wpisano niepoprawną wartość", Host.Wyslij("tap TV_NazwaItem"));
        }
        Assert.Equal("12.000", Ilosc());

        Host.Wyslij("type editTextIloscGarmazerki 5");
        Assert.DoesNotContain("TOAST", Host.Wyslij("tap TV_NazwaItem"));
        Assert.Equal("5.000", Ilosc());
        Assert.Contains("#TV_IloscItem \"5\"", Host.Wyslij("dump"));
    }

    [Fact]
    public void BrakStanowNaStanowisku_PustaLista()
    {
        using var B = new Baza();
        SQLDostep.CreateConnectionString(B.Adres, B.Nazwa, Baza.Login, Baza.Haslo);
        Biezace.STA_ID = 1;
        Assert.Empty(SQLObiekty.StanyGarmazerki());
    }
}
