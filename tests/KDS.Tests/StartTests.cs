/*
 * On a first start the app shows a connection form; Zapisz fills it with the test database's
 * details and waits for the given text. The first test seeds two stations' saved configurations
 * and picks BAR. It then checks that BAR's number stays but its server is the one typed, and that
 * a restart skips the import. The second test checks that a wrong password shows a message and
 * that OK ends the app with 0.
 */
using Android.App;
using KDS.Tests.Pomoc;
using SelteNex;
using Xunit;

namespace KDS.Tests;

// Issue 5: the first start imports a configuration saved in the database and goes on to the main screen.
[Collection("Stan aplikacji")]
public class StartTests
{
    /// <summary>
    /// A new folder per test instance means the app always starts with no configuration.
    /// </summary>
    private readonly string Dane = Directory.CreateTempSubdirectory().FullName;

    // Types the four fields, taps Zapisz and waits for what shows the text.
    internal static string Zapisz(Host Host, Baza B, string Haslo, string Czekaj)
    {
        foreach (var (Pole, Tekst) in new[] { ("editSerwer", B.Adres), ("editUser", Baza.Login), ("editPassword", Haslo), ("editDatabase", B.Nazwa) })
            Host.Wyslij($"type {Pole} {Tekst}");
        Host.Wyslij("tap buttonZapisz");
        return Host.CzekajNa(Czekaj);
    }

    [Fact]
    public void BezKonfiguracji_ImportWybranejZBazy_PotemEkranGlowny()
    {
        using var B = new Baza();
        // As another tablet saved them: with its own connection, which the import replaces with the one typed.
        foreach (var (Psz, Nr) in new[] { ("KUCHNIA", "1"), ("BAR", "2") })
            B.Wykonaj("INSERT INTO PKD_KonfiguracjeKDS (PKD_PSZNazwa, PKD_Kolekcja, PKD_Parametr, PKD_Wartosc) SELECT $1, 1, p, v FROM (VALUES ('NazwaPSZ', $1),"
                + " ('NumerStanowiska', $2), ('Serwer', '10.0.0.1'), ('BazaDanych', 'POS'), ('User', 'kds'), ('Haslo', 'x')) AS t (p, v)", Psz, Nr);
        using (var Host = new Host(Dane))
        {
            Assert.Contains("#editSerwer", Host.Wyslij("dump"));
            // Saving with every field empty shows a toast naming all four.
            Assert.Contains("TOAST: Uzupełnij: SERWER, USER, PASSWORD, DATABASE.", Host.Wyslij("tap buttonZapisz"));
            // Waits until KUCHNIA is listed, then expects BAR in the same screen.
            Assert.Contains("\"BAR\"", Zapisz(Host, B, Baza.Haslo, "\"KUCHNIA\""));
            Host.Wyslij("tap BAR");
            Assert.Contains("#ekranGlowny", Host.CzekajNa("#ekranGlowny"));
            Host.Wyslij("quit");
        }
        // Points this process at the app's folder so the preferences read next are the ones the
        // Host wrote.
        Application.KatalogDanych = Dane;
        var Ustawienia = new ObslugaPrefencjiDoZapisuKonfiguracji();
        Assert.Equal(("BAR", "2", B.Adres), (Ustawienia.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.NazwaPSZ),
            Ustawienia.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.NumerStanowiska), Ustawienia.PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.Serwer)));

        using var Ponownie = new Host(Dane);
        // The restart's start log has no import activity.
        Assert.DoesNotContain("ReadConfigFromDbActivity", Ponownie.Start);
        Assert.Contains("#ekranGlowny", Ponownie.Wyslij("dump"));
    }

    [Fact]
    public void ZleHaslo_KomunikatIOkKonczyAplikacje()
    {
        using var B = new Baza();
        using var Host = new Host(Dane);
        Assert.Contains("\"Brak danych konfiguracji\"", Zapisz(Host, B, "zle", "Button \"OK\""));
        Host.Wyslij("tap OK");
        Assert.Equal(0, Host.Koniec());
    }
}
