using Android.App;
using KDS.Tests.Pomoc;
using SelteNex;
using Xunit;

namespace KDS.Tests;

// Issue 9: the system settings (fKonfiguracjaSystemu) from the settings screen, read back at the next start.
[Collection("Stan aplikacji")]
public class KonfiguracjaSystemuTests
{
    // The main screen's station and table bills, the station named, and a take-away kind of bill.
    private const string Stanowisko = EkranGlownyTests.Dane + """
        UPDATE STA_Stanowiska SET STA_Nazwa = 'Kuchnia';
        INSERT INTO TOR_TypyOtwarciaRachunku (TOR_ID, TOR_CzyNaWynos) VALUES (2, true);
        """;

    // A bill of the given kind (1 at a table, 2 take-away) with one ordered line, both with the id given.
    private static void Rachunek(Baza B, long Id, int Nr, short Rodzaj, object Stolik)
    {
        B.Wykonaj("INSERT INTO DSR_DokumentySprzedazyRachunki (DSR_ID, DSR_NrRachunku, DSR_TORID, DSR_STOID, DSR_OPRID, DSR_DSNID) VALUES ($1, $2, $3, $4, 1, 1)", Id, Nr, Rodzaj, Stolik);
        B.Wykonaj("""
            INSERT INTO DSL_DokumentySprzedazyLinijki (DSL_ID, DSL_Ilosc, DSL_ARTID, DSL_DataZamowienia, DSL_OPRID, DSL_DLSID, DSL_DSRID, DSL_SSPID, DSL_DSNID)
                VALUES ($1, 1, 1, LOCALTIMESTAMP, 1, 3, $1, 1, 1)
            """, Id);
    }

    // The station's settings as the import leaves them, the main screen up to the text awaited, then MENU and the
    // system settings.
    private static Host Otworz(Baza B, string Czekaj, out string Ekran)
    {
        EkranGlownyTests.Ustawienia(B);
        var Host = new Host(Application.KatalogDanych);
        Ekran = Host.CzekajNa(Czekaj);
        Host.Menu("1234");
        Host.Wyslij("tap Konfiguracja Systemu");
        return Host;
    }

    [Fact]
    public void Ustawienia_PoRestarcie_ZmieniajaEkranGlowny_TestPolaczenia_ZakresLiczby()
    {
        using var B = new Baza();
        B.Wykonaj(Stanowisko);
        Rachunek(B, 5, 505, 2, DBNull.Value);

        using (var Host = Otworz(B, "\"505\"", out var Ekran))
        {
            Assert.Contains("\"505\"", Ekran);
            Host.Wyslij("tap SwitchCompat_CzyPokazywacNaWynos");
            Host.Wyslij("tap textView_Dzwiek");
            Assert.Contains("SOUND: Audio4.mp3", Host.Wyslij("tap Audio4"));
            Host.Wyslij("back");

            // 20 is over the bill size's range (1 to 15): refused with the code's message, 15 kept.
            Host.Wyslij("tap textView_NazwaWielkoscRachunku");
            Host.Wyslij("type textView_NazwaWielkoscRachunkuEdit 20");
            Assert.Contains("TOAST: Błąd - wielkość rachunku powinna wynosić od 1 do 15", Host.Wyslij("tap SwitchCompat_CzyPokazywacZegar"));
            Assert.Contains("#textView_NazwaWielkoscRachunkuEdit \"15\"", Host.Wyslij("dump"));

            Host.Wyslij("tap textView_KonfiguracjaSerwer");
            Host.Wyslij("tap button_TestPolaczenia");
            var Test = Host.Wyslij("dump");
            foreach (var Tekst in new[] { "Microsoft SQL Server", "OPR-1", "STA-Kuchnia Sala", "PSZ-KUCHNIA" })
                Assert.Contains(Tekst, Test);
            Host.Wyslij("tap OK");
            Host.Wyslij("type editText_PolaczenieHaslo zle");
            Host.Wyslij("tap button_TestPolaczenia");
            Assert.Contains("Login failed for user 'sa'.", Host.Wyslij("dump"));
            Host.Wyslij("tap OK");
            Host.Wyslij("type editText_PolaczenieHaslo " + Baza.Haslo);
            Host.Wyslij("tap button_TestPolaczenia");
        }

        // The next start: the take-away bill is not shown, and a new bill plays the chosen sound.
        using (var Host = new Host(Application.KatalogDanych))
        {
            var Ekran = Host.CzekajNa("\"101\"") + Host.Wyslij("wait 2") + Host.Wyslij("dump");
            Assert.Contains("\"101\"", Ekran);
            Assert.DoesNotContain("\"505\"", Ekran);
            Rachunek(B, 6, 606, 1, 1);
            Assert.Contains("SOUND: Audio4.mp3", Host.CzekajNa("\"606\""));
        }
    }

    // Fewer than two line states are saved as "3,9" (fKonfiguracjaSystemu.OnCancel).
    [Fact]
    public void ZycieRachunku_JedenStan_ZapisujeTrzyIDziewiec()
    {
        using var B = new Baza();
        B.Wykonaj(Stanowisko);
        using var Host = Otworz(B, "\"101\"", out _);
        string Stany() => new ObslugaPrefencjiDoZapisuKonfiguracji().PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.CyklZyciaRachunku);

        Host.Wyslij("tap textView_ZycieRachunku");
        Host.Wyslij("tap W produkcji");
        Host.Wyslij("tap Zamówione");
        Host.Wyslij("back");
        Assert.Equal("5,9", Stany());

        Host.Wyslij("tap textView_ZycieRachunku");
        Host.Wyslij("tap Wydane");
        Host.Wyslij("back");
        Assert.Equal("3,9", Stany());
    }
}
