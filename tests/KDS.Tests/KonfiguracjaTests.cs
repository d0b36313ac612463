/*
 * Drives the settings screen through a Host that takes text commands ("tap", "type", "back",
 * "dump") and returns what the screen shows. Results are checked against PKD_KonfiguracjeKDS and
 * the saved preferences. Ustawienia seeds the main screen's station and bills, starts the app and
 * opens MENU with the code 1234. It also records the data folder in Dane, so later Hosts in the
 * same test restart the same installation. One test covers the menu's three entries, exit, import
 * on a second tablet and reset. The other covers the theme, and the second bill colour surviving a
 * restart while Cancel discards an edit.
 */
using Android.App;
using KDS.Tests.Pomoc;
using SelteNex;
using Xunit;

namespace KDS.Tests;

// Issues 8 and 10: the settings screen from the main screen's MENU, leaving it, resetting it, the theme and the bill colours.
[Collection("Stan aplikacji")]
public class KonfiguracjaTests
{
    /// <summary>
    /// Data folder of the Host that Ustawienia last opened. It stays null until Ustawienia runs,
    /// and each later new Host(Dane) reuses it, so that Host sees what the earlier run saved.
    /// </summary>
    private string Dane;

    // The station's settings, as the import leaves them, and the settings screen opened from the main screen.
    private Host Ustawienia(Baza B, params (EnumDefinicjaLinijkiKonfiguracji, string)[] Inne)
    {
        // The main screen's station and bills, their lines ordered five minutes ago.
        B.Wykonaj(EkranGlownyTests.Dane + "UPDATE DSL_DokumentySprzedazyLinijki SET DSL_DataZamowienia = LOCALTIMESTAMP - INTERVAL '5 minutes';");
        // Inne passes extra settings through, for example MotywAplikacji "1" in the second test.
        EkranGlownyTests.Ustawienia(B, Inne);
        // Application.KatalogDanych is read after EkranGlownyTests.Ustawienia has written to it,
        // so the Host starts where those settings are; the assignment inside the call keeps that
        // folder in Dane.
        var Host = new Host(Dane = Application.KatalogDanych);
        // Bill 101 appearing shows that the main screen has loaded before MENU is opened.
        Host.CzekajNa("\"101\"");
        Host.Menu("1234");
        return Host;
    }

    [Fact]
    public void Menu_TrzyPozycje_WyjdzZapisujeWBazie_UstawDomyslneWracaDoImportu()
    {
        using var B = new Baza();
        // Counts the rows saved for station KUCHNIA as text, so "0" means nothing has been written
        // yet.
        string ZapisaneWBazie() => B.Wartosc("SELECT count(*) FROM PKD_KonfiguracjeKDS WHERE PKD_PSZNazwa = 'KUCHNIA'").ToString();
        using (var Host = Ustawienia(B))
        {
            var Menu = Host.Wyslij("dump");
            string Otwarty = null;
            // Each pair is a menu entry and a view that only its screen shows. Comparing with the
            // previous pass proves that each screen replaces the last one rather than adding to
            // it.
            foreach (var (Pozycja, Widok) in new[] { ("Konfiguracja Systemu", "#textView_NazwaKonfiguracjaSystemu"), ("Konfiguracja Wyglądu", "#Switch_Style1"), ("Konfiguracja Rachunku", "#textViewKonfiguracjaRachNazwa") })
            {
                Assert.Contains($"\"{Pozycja}\"", Menu);
                var Ekran = Host.Wyslij($"tap {Pozycja}") + Host.Wyslij("dump");
                Assert.Contains(Widok, Ekran);
                // Otwarty is null on the first pass, so there is no earlier screen to rule out.
                if (Otwarty != null)
                    Assert.DoesNotContain(Otwarty, Ekran);
                Otwarty = Widok;
            }

            // The clock switch turned on, and Back asking what Wyjdź asks.
            Host.Wyslij("tap Konfiguracja Systemu");
            Host.Wyslij("tap SwitchCompat_CzyPokazywacZegar");
            Assert.Contains("Czy na pewno chcesz wyjść z konfiguracji?", Host.Wyslij("back") + Host.Wyslij("dump"));
            Host.Wyslij("tap Nie");
            Assert.Contains("Czy na pewno chcesz wyjść z konfiguracji?", Host.Wyslij("tap Wyjdź") + Host.Wyslij("dump"));
            Host.Wyslij("tap Nie");
            // After two refusals the settings screen is still open and the count is still zero, so
            // the settings are written only on a confirmed exit.
            Assert.Contains("#btnWyjdz", Host.Wyslij("dump"));
            Assert.Equal("0", ZapisaneWBazie());
            Host.Wyslij("tap Wyjdź");
            Host.Wyslij("tap Tak");
            Assert.Equal(0, Host.Koniec());
        }
        // Read after the first Host ended, so the rows and the clock switch's "true" come from the
        // confirmed Wyjdź.
        Assert.NotEqual("0", ZapisaneWBazie());
        Assert.Equal("true", B.Wartosc("SELECT PKD_Wartosc FROM PKD_KonfiguracjeKDS WHERE PKD_Parametr = 'CzyPokazywacZegar'"));

        // The import screen of a new tablet lists the configuration under the station's PSZ name and takes it.
        using (var Nowy = new Host(Directory.CreateTempSubdirectory().FullName))
        {
            // Baza.Haslo is the working password; Zapisz returns once the station KUCHNIA is
            // listed for choosing.
            StartTests.Zapisz(Nowy, B, Baza.Haslo, "\"KUCHNIA\"");
            Nowy.Wyslij("tap KUCHNIA");
            Assert.Contains("#ekranGlowny", Nowy.CzekajNa("#ekranGlowny"));
        }

        // Dane still names the first tablet's folder, so this restarts the configured app, not the
        // new one.
        using (var Host = new Host(Dane))
        {
            Host.CzekajNa("\"101\"");
            Host.Menu("1234");
            Host.Wyslij("tap Ustaw domyślne");
            Host.Wyslij("tap Nie");
            // Nie on the reset question must leave the settings screen open.
            Assert.Contains("#btnUstawDomyslne", Host.Wyslij("dump"));
            Host.Wyslij("tap Ustaw domyślne");
            Assert.Contains("Czy na pewno chcesz zresetować ustawienia?", Host.Wyslij("dump"));
            Host.Wyslij("tap Tak");
            Assert.Equal(0, Host.Koniec());
        }
        // After Tak the preferences hold no NazwaPSZ.
        Assert.True(string.IsNullOrEmpty(new ObslugaPrefencjiDoZapisuKonfiguracji().PobierzLinijkeKonfiguracji<string>(EnumDefinicjaLinijkiKonfiguracji.NazwaPSZ)));
        using var PoResecie = new Host(Dane);
        // With the station name cleared, the next start goes back to the import activity.
        Assert.Contains("START: ReadConfigFromDbActivity", PoResecie.Start);
    }

    [Fact]
    public void CiemnyMotyw_IDrugiKolorPoMinucie_ZostajaPoRestarcie_AnulujNicNieZmienia()
    {
        using var B = new Baza();
        using (var Host = Ustawienia(B, (EnumDefinicjaLinijkiKonfiguracji.MotywAplikacji, "1")))
        {
            Host.Wyslij("tap Konfiguracja Wyglądu");
            // The dump reports the activity's background, and here it is still the light one
            // before the switch.
            Assert.Contains("ConfigAcivity bg=#FFFFFFFF", Host.Wyslij("dump"));
            Host.Wyslij("tap Switch_Style1");
            // Flipping Switch_Style1 changes the background at once, before anything is saved.
            Assert.Contains("ConfigAcivity bg=#FF1C282E", Host.Wyslij("dump"));

            Host.Wyslij("tap Konfiguracja Systemu");
            // First dialog edit: colour btnC20, one minute, counted from the oldest unissued item,
            // kept with btnOk.
            Host.Wyslij("tap textView_ZmianaPoCzasie1");
            Host.Wyslij("tap DrugiKolor");
            Host.Wyslij("tap btnC20");
            Host.Wyslij("type secondColorTime 1");
            Host.Wyslij("tap typeSpinner");
            Host.Wyslij("tap Od zabonowania najstarszej niewydanej pozycji");
            Host.Wyslij("tap btnOk");
            // Second edit, btnC0 and 7, is closed with btnCancel; the checks after the restart
            // still expect the first edit's values.
            Host.Wyslij("tap textView_ZmianaPoCzasie1");
            Host.Wyslij("tap DrugiKolor");
            Host.Wyslij("tap btnC0");
            Host.Wyslij("type secondColorTime 7");
            Host.Wyslij("tap btnCancel");
            Host.Wyslij("tap Wyjdź");
            Host.Wyslij("tap Tak");
            Assert.Equal(0, Host.Koniec());
        }

        using var Ponownie = new Host(Dane);
        var Ekran = Ponownie.CzekajNa("\"101\"");
        // The dark background set by the switch survives the restart.
        Assert.Contains("#ekranGlowny bg=#FF1C282E", Ekran);
        // The lines were ordered five minutes back, past the one minute set above, so the second
        // colour's tint is expected on the bill.
        Assert.Contains("tint=#FFF44336", Ekran);
        Ponownie.Menu("1234");
        Ponownie.Wyslij("tap Konfiguracja Systemu");
        Ponownie.Wyslij("tap textView_ZmianaPoCzasie1");
        var Dialog = Ponownie.Wyslij("dump");
        Assert.Contains("#DrugiKolor text=#FFF44336", Dialog);
        Assert.Contains("#secondColorTime \"1\"", Dialog);
        Assert.Contains("#typeSpinner \"Od zabonowania najstarszej niewydanej pozycji\"", Dialog);
    }
}
