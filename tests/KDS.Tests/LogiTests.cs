/*
 * Covers the log files kept by ObslugaPrefencjiDoZapisuKonfiguracji: mailing them from the
 * settings screen, deleting old ones, and mailing a single log when the log folder cannot be made.
 * Each test gets a fresh data folder from the constructor and its own mail folder Poczta.
 * SerwerPoczty starts an SMTP server that writes each message there as a .eml file, and Wiadomosc
 * reads that one message back. The server is started before the action that sends mail.
 */
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Android.App;
using KDS.Tests.Pomoc;
using SelteNex;
using SmtpStandIn;
using Xunit;

namespace KDS.Tests;

// Pliki logu, ich sprzątanie i wysyłka mailem przez stand-in serwera SMTP (smtp.gmail.com wskazuje na tę
// maszynę przez wpis w /etc/hosts z .ci/setup, a KDS.runsettings ufa certyfikatowi stand-inu).
[Collection("Stan aplikacji")]
public class LogiTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test's mail lands in its own empty
    /// folder.
    /// </summary>
    readonly string Poczta = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// Sharing the "Stan aplikacji" collection keeps these tests from running in parallel with
    /// other classes that set Application.KatalogDanych.
    /// </summary>
    public LogiTests() => Application.KatalogDanych = Directory.CreateTempSubdirectory().FullName;

    [Fact]
    public void WyslijLogi_PoZapisanymBledzie_NieNicNieWysyla_TakWysylaJedenListZWersjamiUstawieniamiSchematamiILogami()
    {
        using var B = new Baza();
        // The firm name is expected in the mail's subject, and the version row in its body.
        B.Wykonaj(EkranGlownyTests.Dane + "INSERT INTO PAR_Parametry (PAR_FirmaNazwa1) VALUES ('Bistro Capri'); INSERT INTO HIW_HistoriaWersji (HIW_WersjaProgramu) VALUES ('2025.10');");
        EkranGlownyTests.Ustawienia(B);
        // Written before the app starts, so the exception's message "brak stolika 7" is already in
        // the log files that get sent.
        new ObslugaPrefencjiDoZapisuKonfiguracji().Zapisz_LOG(new LOG { Kontent = "Błąd odczytu" }, new InvalidOperationException("brak stolika 7"));
        using var Smtp = SerwerPoczty();
        using var Host = new Host(Application.KatalogDanych);
        Host.CzekajNa("\"101\"");
        Host.Menu("1234");
        Host.Wyslij("tap Konfiguracja Systemu");
        // The switch is flipped without leaving the screen, and the mail is still expected to
        // carry "CzyPokazywacZegar : true".
        Host.Wyslij("tap SwitchCompat_CzyPokazywacZegar");

        Assert.Contains("Czy chcesz wysłać logi?", Host.Wyslij("tap Wyślij logi") + Host.Wyslij("dump"));
        Host.Wyslij("tap Nie");
        Host.Wyslij("tap Wyślij logi");
        Host.Wyslij("tap Tak");

        // Wiadomosc takes the folder's only message: "Nie" sent none.
        string List = Wiadomosc();
        Assert.Contains("Subject: LOGI KDS: Bistro Capri", List);
        foreach (string Tekst in new[] { "WERSJA KDS 1", "2025.10", "Microsoft SQL Server 16.0", "DomyslnyKolorRachunku : #c0e43c", "CzyPokazywacZegar : true", "\"DefinicjaRachunku\":\"NumerZamowienia\"", "\"DefinicjaLinijki\":\"NazwaArtykulu\"", "brak stolika 7" })
            Assert.Contains(Tekst, List);
    }

    [Fact]
    public void Usun_LOGIOstanie7Dni_UsuwaTylkoPlikiStarszeNizTydzien()
    {
        var Logi = new ObslugaPrefencjiDoZapisuKonfiguracji();
        Logi.Zapisz_LOG(new LOG { Kontent = "dzisiaj" });
        string Katalog = Path.Combine(Application.Context.FilesDir.AbsolutePath, "logs");
        foreach (int Dni in new[] { 6, 8 })
        {
            // Files dated 6 and 8 days back fall either side of the seven-day limit.
            string Plik = Path.Combine(Katalog, $"LOG_{DateTime.Now.AddDays(-Dni):yyyy.MM.dd}.txt");
            File.WriteAllText(Plik, $"{Dni} dni\n");
            // Both the name and the write time are set, so the file is equally old by either.
            File.SetLastWriteTime(Plik, DateTime.Now.AddDays(-Dni));
        }

        Logi.Usun_LOGIOstanie7Dni();

        // Today's file holds more than the text "dzisiaj", so it is reduced to that word; sorting
        // makes the check independent of the order of files.
        Assert.Equal(new[] { "6 dni\n", "dzisiaj" }, Logi.Lista_LOG().Select(L => L.Contains("dzisiaj") ? "dzisiaj" : L).Order());
    }

    [Fact]
    public void Zapisz_LOG_GdyKataloguLogowNieDaSieZalozyc_WysylaLogMailem()
    {
        // A plain file named logs takes the folder's place, so the log directory cannot be
        // created.
        File.WriteAllText(Path.Combine(Application.Context.FilesDir.AbsolutePath, "logs"), "");
        using var Smtp = SerwerPoczty();

        new ObslugaPrefencjiDoZapisuKonfiguracji().Zapisz_LOG(new LOG { Kontent = "Błąd drukarki" });

        string List = Wiadomosc();
        Assert.Contains("Subject: BLAD PROGRAMU KDS", List);
        Assert.Contains("Błąd drukarki", List);
        Assert.Contains("Błąd tworzenia katalogu logów", List);
    }

    SerwerSmtp SerwerPoczty()
    {
        var Smtp = new SerwerSmtp("smtp.gmail.com", 587, Poczta, SerwerSmtp.DomyslnyKatalogCertyfikatu);
        // .NET rereads the trusted roots at most every 5 s: wait until they hold the new certificate.
        using var Certyfikat = X509CertificateLoader.LoadCertificateFromFile(Smtp.PlikCertyfikatu);
        // Up to 70 waits of 100 ms (about 7 s), longer than the 5 s reread; the server is returned
        // either way.
        for (int i = 0; i < 70 && !Certyfikat.Verify(); i++) Thread.Sleep(100);
        return Smtp;
    }

    // The one message in the mail folder (waiting up to 20 s for it), its base64 body decoded.
    string Wiadomosc()
    {
        // Waits up to 200 × 100 ms. Single then throws unless exactly one message exists, which is
        // how the first test shows that Nie sent nothing.
        for (int i = 0; i < 200 && Directory.GetFiles(Poczta, "*.eml").Length == 0; i++) Thread.Sleep(100);
        // Latin1 keeps every byte as one char; the header ends at the first blank line.
        string[] Czesci = File.ReadAllText(Directory.GetFiles(Poczta, "*.eml").Single(), Encoding.Latin1).Split("\r\n\r\n", 2);
        // The body is base64 of UTF-8, decoded so that Polish text can be matched.
        return Czesci[0] + "\n" + Encoding.UTF8.GetString(Convert.FromBase64String(Czesci[1]));
    }
}
