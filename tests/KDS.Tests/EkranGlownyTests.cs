/*
 * Starts the application as a Host process against a database filled from Dane and checks its main
 * screen through dumps of its views. Ustawienia writes the settings of a fresh data folder, which
 * each Host is given. The second test opens two Hosts on the same folder, so switches changed in
 * the first run are read at the second start. DrukarkiTests reuses Dane and Ustawienia, so any
 * change to them reaches those tests too.
 */
using Android.App;
using KDS.Tests.Pomoc;
using Microsoft.Data.SqlClient;
using SelteNex;
using Xunit;

namespace KDS.Tests;

// Issue 6: the main screen shows the bills routed to the station and follows the database.
[Collection("Stan aplikacji")]
public class EkranGlownyTests
{
    internal const string Dane = """
        INSERT INTO ZMI_Zmienne (ZMI_IloscKDS) VALUES (1);
        INSERT INTO LOK_Lokale (LOK_ID) VALUES (1);
        INSERT INTO SSG_StanowiskaSprzedazyGrupy (SSG_ID, SSG_Nr, SSG_LOKID) VALUES (1, 1, 1);
        INSERT INTO SSP_StanowiskaSprzedazy (SSP_ID, SSP_Nazwa, SSP_SSGID) VALUES (1, 'Sala', 1);
        INSERT INTO STA_Stanowiska (STA_ID, STA_Nr, STA_SSPID) VALUES (1, 1, 1);
        INSERT INTO PSZ_PrintSpoolerZamowienia (PSZ_ID, PSZ_Nazwa, PSZ_STAID) VALUES (1, 'KUCHNIA', 1);
        INSERT INTO KAT_Kategorie (KAT_ID, KAT_Nazwa) VALUES (1, 'Dania');
        INSERT INTO PXS_PszXSsp (PXS_ID, PXS_PSZID, PXS_SSPID, PXS_KATID) VALUES (1, 1, 1, 1);
        INSERT INTO ART_Artykuly (ART_ID, ART_Nazwa) VALUES (1, 'Pizza Capri'), (2, 'Zupa'), (3, 'Frytki');
        INSERT INTO AXK_ArtXKat (AXK_ID, AXK_ARTID, AXK_KATID) VALUES (1, 1, 1), (2, 2, 1), (3, 3, 1);
        INSERT INTO TOR_TypyOtwarciaRachunku (TOR_ID, TOR_CzyWymagaWskazaniaStolika) VALUES (1, true);
        INSERT INTO STO_Stoliki (STO_ID, STO_Nr) VALUES (1, 5), (2, 7);
        INSERT INTO OPR_Operatorzy (OPR_ID, OPR_Skrot, OPR_PIN) VALUES (1, 'KDS', 1234);
        INSERT INTO DSN_DokumentyZmian (DSN_ID, DSN_SSGID) VALUES (1, 1);
        INSERT INTO DSR_DokumentySprzedazyRachunki (DSR_ID, DSR_NrRachunku, DSR_TORID, DSR_STOID, DSR_OPRID, DSR_DSNID) VALUES (1, 101, 1, 1, 1, 1), (2, 102, 1, 2, 1, 1);
        INSERT INTO DSL_DokumentySprzedazyLinijki (DSL_ID, DSL_Ilosc, DSL_ARTID, DSL_DataZamowienia, DSL_OPRID, DSL_DLSID, DSL_DSRID, DSL_SSPID, DSL_DSNID)
            SELECT i, 1, a, LOCALTIMESTAMP, 1, s, r, 1, 1 FROM (VALUES (1, 1, 3, 1), (2, 2, 3, 1), (3, 3, 3, 2), (4, 2, 9, 2)) AS t (i, a, s, r);
        """;

    // A fresh data folder with the settings of the station in Dane on B, and the others given.
    internal static void Ustawienia(Baza B, params (EnumDefinicjaLinijkiKonfiguracji, string)[] Inne)
    {
        // Each call makes a new folder, so no settings carry over from an earlier test. The fixed
        // lines match the spooler, station and operator in Dane, and Inne are written after them.
        Application.KatalogDanych = Directory.CreateTempSubdirectory().FullName;
        var Ustawienia = new ObslugaPrefencjiDoZapisuKonfiguracji();
        foreach (var (Klucz, Wartosc) in new[] { (EnumDefinicjaLinijkiKonfiguracji.Serwer, B.Adres), (EnumDefinicjaLinijkiKonfiguracji.BazaDanych, B.Nazwa),
                     (EnumDefinicjaLinijkiKonfiguracji.User, Baza.Login), (EnumDefinicjaLinijkiKonfiguracji.Haslo, Baza.Haslo), (EnumDefinicjaLinijkiKonfiguracji.NazwaPSZ, "KUCHNIA"),
                     (EnumDefinicjaLinijkiKonfiguracji.NumerStanowiska, "1"), (EnumDefinicjaLinijkiKonfiguracji.SkrotOperatora, "KDS") }.Concat(Inne))
            Ustawienia.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(Klucz, Wartosc));
    }

    [Fact]
    public void EkranGlowny_RachunkiZBazy_NowaIAnulowanaLinijka_SesjaIWykonane()
    {
        using var B = new Baza();
        B.Wykonaj(Dane);
        Ustawienia(B, (EnumDefinicjaLinijkiKonfiguracji.KtoryDzwiek2, "2"), (EnumDefinicjaLinijkiKonfiguracji.KtoryDzwiek3, "3"));
        SQLDostep.CreateConnectionString(B.Adres, B.Nazwa, Baza.Login, Baza.Haslo);
        // A second lock manager takes the one slot the licence in Dane allows, so the Host starts
        // without a session.
        var InnyKDS = new KdsSqlLockManager(SQLDostep.connectionString, 1);
        Assert.True(InnyKDS.Start());

        using var Host = new Host(Application.KatalogDanych);
        Host.CzekajNa("Przekroczono ilość dostępnych KDS w licencji");
        var BezSesji = Host.Wyslij("wait 6") + Host.Wyslij("dump");
        Assert.Contains("#textViewKomunikat \"Przekroczono ilość dostępnych KDS w licencji\"", BezSesji);
        Assert.DoesNotContain("#naglowek1", BezSesji);

        // Once the slot is freed and idle pooled connections are closed, the Host gets its session
        // and loads the bills.
        InnyKDS.Stop();
        SqlConnection.ClearAllPools();
        Host.CzekajNa("\"102\"");
        var Rachunki = Host.Wyslij("dump");
        // naglowek1 holds the bill number and naglowek2 its table: bill 101 is at table 5 and bill
        // 102 at table 7.
        foreach (var Tekst in new[] { "#naglowek1 \"101\"", "#naglowek2 \"5\"", "#naglowek1 \"102\"", "#naglowek2 \"7\"", "\"Pizza Capri\"", "\"Zupa\"", "\"Frytki\"" })
            Assert.Contains(Tekst, Rachunki);
        Assert.DoesNotContain("#textViewKomunikat", Rachunki);
        Assert.DoesNotContain("#linearLayoutGarmazerka", Rachunki);

        // A new line with quantity 3 on bill 102 must play Audio2.mp3 and show its quantity in
        // pole3. Ustawienia above set KtoryDzwiek2 and KtoryDzwiek3 to 2 and 3 for this test.
        B.Wykonaj("INSERT INTO DSL_DokumentySprzedazyLinijki (DSL_ID, DSL_Ilosc, DSL_ARTID, DSL_DataZamowienia, DSL_OPRID, DSL_DLSID, DSL_DSRID, DSL_SSPID, DSL_DSNID) VALUES (5, 3, 1, LOCALTIMESTAMP, 1, 3, 2, 1, 1)");
        Host.CzekajNa("SOUND: Audio2.mp3");
        Assert.Contains("#pole3 \"3\"", Host.Wyslij("dump"));

        B.Wykonaj("UPDATE DSL_DokumentySprzedazyLinijki SET DSL_DLSID = 12, DSL_DataStorna = LOCALTIMESTAMP WHERE DSL_ID = 2");
        Host.CzekajNa("SOUND: Audio3.mp3");
        Assert.DoesNotContain("\"Zupa\"", Host.Wyslij("dump"));

        var Wykonane = Host.Wyslij("tap WYKONANE") + Host.CzekajNa("#buttonWykonane \"DO WYKONANIA\"") + Host.CzekajNa("\"Zupa\"");
        Assert.DoesNotContain("SOUND", Wykonane);
        Assert.DoesNotContain("\"Pizza Capri\"", Host.Wyslij("dump"));
    }

    // Issue 18: bill 101's set (course 2, beside Zupa) with two standard, one added (50 g) and one removed component;
    // the switches of the system settings, read at the next start, and one tap on a component selecting the course.
    [Fact]
    public void Skladniki_PodLinijka_PrzelacznikiPoRestarcie_DotkniecieZaznaczaKolejnosc()
    {
        using var B = new Baza();
        B.Wykonaj(Dane + """
            INSERT INTO JEM_JednostkiMiary (JEM_ID, JEM_Nazwa) VALUES (1, 'g');
            INSERT INTO ART_Artykuly (ART_ID, ART_Nazwa, ART_JEMIDSprzedazy) VALUES (5, 'Zestaw obiadowy', NULL), (6, 'Rosół', NULL), (7, 'Kotlet', NULL), (8, 'Ser', 1), (9, 'Cebula', NULL);
            INSERT INTO AXK_ArtXKat (AXK_ID, AXK_ARTID, AXK_KATID) SELECT a, a, 1 FROM generate_series(5, 9) a;
            UPDATE DSL_DokumentySprzedazyLinijki SET DSL_KolejnoscPodawania = 2 WHERE DSL_ID = 2;
            INSERT INTO DSL_DokumentySprzedazyLinijki (DSL_ID, DSL_DSLIDPowiazana, DSL_DLTID, DSL_Zawartosc, DSL_ARTID, DSL_KolejnoscPodawania, DSL_Ilosc, DSL_DataZamowienia, DSL_OPRID, DSL_DLSID, DSL_DSRID, DSL_SSPID, DSL_DSNID)
                SELECT i, p, t, z, a, 2, 1, LOCALTIMESTAMP, 1, 3, 1, 1, 1 FROM (VALUES (6, NULL, 7, 1, 5), (7, 6, 4, 1, 6), (8, 6, 4, 1, 7), (9, 6, 5, 50, 8), (10, 6, 6, 1, 9)) AS t (i, p, t, z, a);
            """);
        Ustawienia(B);
        using (var Host = new Host(Application.KatalogDanych))
        {
            // Waiting for Cebula waits until the set's components are on screen.
            Host.CzekajNa("Cebula");
            var Karta = Host.Wyslij("dump");
            foreach (var Tekst in new[] { "\"Zestaw obiadowy\"", "\"1 x Rosół\"", "\"1 x Kotlet\"", "\"+ 1 x Ser\"", "\"- 1 x Cebula\"" })
                Assert.Contains(Tekst, Karta);
            Host.Menu("1234");
            Host.Wyslij("tap Konfiguracja Systemu");
            // No Zapisz is tapped here; the switched values are only checked when read back at the
            // next start below.
            foreach (var Przelacznik in new[] { "CzyPokazywacTylkoZmienione", "CzyPokazywacZawartoscSkladnika", "CzyZaznaczacCalaKolejnosc" })
                Host.Wyslij("tap SwitchCompat_" + Przelacznik);
        }

        using (var Host = new Host(Application.KatalogDanych))
        {
            Host.CzekajNa("Cebula");
            var Karta = Host.Wyslij("dump");
            // After the restart the added component shows its content and unit, the standard
            // components are hidden and the removed one is still listed.
            Assert.Contains("\"+ 1 x Ser 50 g\"", Karta);
            Assert.Contains("\"- 1 x Cebula\"", Karta);
            Assert.DoesNotContain("Rosół", Karta);
            Host.Wyslij("tap + 1 x Ser 50 g");
            Host.Wyslij("tap ZATWIERDZ");
            Assert.Equal("3,9,9", OperacjeTests.Stany(B, 1, 2, 6));
        }
    }
}
