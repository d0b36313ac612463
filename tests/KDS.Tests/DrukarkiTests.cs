/*
 * Runs the application as Host processes that share one data folder, so the printer settings saved
 * in one run are read by the next. The Bluetooth printer is a file named through the
 * KDS_DRUKARKA_BT variable, whose bytes the test reads back. The network printer is a loopback
 * TcpListener on a free port. The bytes of the first test print become the sample that the later
 * prints are compared with and cut from.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Android.App;
using KDS.Tests.Pomoc;
using SelteNex;
using Xunit;

namespace KDS.Tests;

// Issue 12: the printer dialog of the system settings (test print on the stand-in's Bluetooth printer and on a
// network printer, saved over a restart) and the kitchen slip of the lines confirmed with ZATWIERDZ.
[Collection("Stan aplikacji")]
public class DrukarkiTests : IDisposable
{
    readonly string PlikBT = Path.Combine(Directory.CreateTempSubdirectory().FullName, "drukarka.bin");
    /// <summary>
    /// Port 0 lets the system choose a free port, which is read back from LocalEndpoint before it
    /// is typed into the dialog.
    /// </summary>
    readonly TcpListener Sluchacz = new(IPAddress.Loopback, 0);

    public DrukarkiTests() => Sluchacz.Start();

    public void Dispose() => Sluchacz.Stop();

    [Fact]
    public async Task Drukarka_PrzetestujIZapisz_WydrukPoZatwierdzeniu_UstawieniaPoRestarcie()
    {
        using var B = new Baza();
        B.Wykonaj(EkranGlownyTests.Dane + """
            UPDATE OPR_Operatorzy SET OPR_Nazwisko = 'Wójcik', OPR_Imie = 'Jan' WHERE OPR_ID = 1;
            UPDATE ART_Artykuly SET ART_Nazwa = 'Żurek' WHERE ART_ID = 2;
            """);
        // Font sizes are printed as raw bytes: "29,33,17" becomes "\x1d!\x11" before the header,
        // and "29,33,0" becomes "\x1d!\x00" before the lines, as the asserts below expect.
        EkranGlownyTests.Ustawienia(B, (EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_NazwaNumerStolika, "29,33,17"),
            (EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_Linijki, "29,33,0"));
        string Port = ((IPEndPoint)Sluchacz.LocalEndpoint).Port.ToString();

        using (var Host = OtworzDrukarke(out _))
        {
            Host.Wyslij("type textView_NazwaBluetoothET Inna");
            Assert.Contains("TOAST: Nie jesteś sparowany z drukarką o takiej nazwie", Host.Wyslij("tap Przetestuj"));
            Host.Wyslij("type textView_NazwaBluetoothET drukarka");
            // After the restart this footer field shows "27,66,2,3", and those bytes,
            // "\x1bB\x02\x03", end every print.
            Host.Wyslij("type textView_FooterDrukuET ELZ-RP332A");
            Assert.Contains("TOAST: WYKONANE", Host.Wyslij("tap Przetestuj"));
            Host.Wyslij("tap Zapisz");
            Host.Wyslij("quit");
        }
        string Przyklad = File.ReadAllText(PlikBT, Encoding.Latin1);
        Assert.Contains("\x1d!\x11Numer stolika\nKto  przyjal zamowienie\n\x1d!\x00Pozycje rachunku\n", Przyklad);
        Assert.EndsWith("\n\x1b" + "B\x02\x03", Przyklad);

        // After a restart printing is on: two lines of bill 101 confirmed print on the Bluetooth printer.
        using (var Host = new Host(Application.KatalogDanych, Srodowisko))
        {
            Host.CzekajNa("\"Frytki\"");
            foreach (var Artykul in new[] { "Pizza Capri", "Żurek", "ZATWIERDZ" })
                Host.Wyslij("tap " + Artykul);
            // Only the bytes written after the test print belong to this slip.
            string Wydruk = File.ReadAllText(PlikBT, Encoding.Latin1)[Przyklad.Length..];
            // Polish letters are printed without diacritics (Żurek as Zurek, Wójcik as Wojcik).
            // Frytki is on bill 102, which was not confirmed, so it does not appear.
            Assert.StartsWith("\x1d!\x11Numer stolika:5\n\n\x1d!\x00" + "1Pizza Capri\n1Zurek\n\nWojcik Jan\n", Wydruk);
            Assert.DoesNotContain("Frytki", Wydruk);
            Assert.EndsWith("\n\x1b" + "B\x02\x03", Wydruk);

            Host.Menu("1234");
            Host.Wyslij("tap Konfiguracja Systemu");
            Assert.Contains("#textView_NazwaBluetoothET \"Drukarka\"", Host.Wyslij("tap Wybrana drukarka") + Host.Wyslij("dump"));
            Host.Wyslij("tap SwitchCompat_CzyWifi");
            Host.Wyslij("type textView_AdressWifiET 127.0.0.1");
            Host.Wyslij("type textView_PortWifiET " + Port);
            // The listener accepts in the background before the test print is tapped. CopyTo ends
            // only when the application closes the connection, so the result is the whole print,
            // which must equal the Bluetooth sample.
            var Odebrane = Task.Run(() =>
            {
                using var Klient = Sluchacz.AcceptTcpClient();
                var Bufor = new MemoryStream();
                Klient.GetStream().CopyTo(Bufor);
                return Encoding.Latin1.GetString(Bufor.ToArray());
            });
            Host.Wyslij("tap Przetestuj");
            Assert.Equal(Przyklad, await Odebrane.WaitAsync(TimeSpan.FromSeconds(30)));
            Host.Wyslij("tap Zapisz");
            Host.Wyslij("quit");
        }

        using (var Host = OtworzDrukarke(out string Okno))
        {
            Assert.Contains("#SwitchCompat_CzyWifi \"Wifi\" checked", Okno);
            foreach (var Pole in new[] { "#textView_AdressWifiET \"127.0.0.1\"", $"#textView_PortWifiET \"{Port}\"", "#textView_FooterDrukuET \"27,66,2,3\"" })
                Assert.Contains(Pole, Okno);
            Host.Wyslij("quit");
        }
    }

    Dictionary<string, string> Srodowisko => new() { ["KDS_DRUKARKA_BT"] = "Drukarka=" + PlikBT };

    // The main screen up to its bills, MENU with the PIN, the system settings and their row "Wybrana drukarka".
    Host OtworzDrukarke(out string Okno)
    {
        // The caller owns the returned Host and disposes it. Okno holds the dialog's reply and a
        // dump of the screen.
        var Host = new Host(Application.KatalogDanych, Srodowisko);
        Host.CzekajNa("\"Frytki\"");
        Host.Menu("1234");
        Host.Wyslij("tap Konfiguracja Systemu");
        Okno = Host.Wyslij("tap Wybrana drukarka") + Host.Wyslij("dump");
        return Host;
    }
}
