/*
 * Drives the application's database calls against a fresh database for every test. The constructor
 * points the static connection string of SQLDostep at that database, and each test inserts the
 * rows it needs with B.Wykonaj before calling the application. SQLDostep, Biezace and
 * BuforRachunkow.Instance are static state shared with the other test classes, so this class sits
 * in the "Stan aplikacji" collection and never runs in parallel with them. The buffer test calls
 * Synchro, PobierzDSN, PobierzDSR and PobierzDSL in that order each time it reads.
 */
using Android.App;
using KDS.Tests.Pomoc;
using Microsoft.Data.SqlClient;
using SelteNex;
using SelteNex.Klasy;
using SelteNex.NowePobieranie;
using Xunit;

namespace KDS.Tests;

// Drogi aplikacji do bazy punktu sprzedaży (SQLDostep, SQLObiekty, BuforRachunkow, KdsSqlLockManager)
// przeciw świeżej bazie stand-inu, z wierszami wstawionymi przez test.
[Collection("Stan aplikacji")]
public class BazaDanychTests : IDisposable
{
    readonly Baza B = new();

    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own database, and the
    /// connection string points at it before the test body runs.
    /// </summary>
    public BazaDanychTests() => SQLDostep.CreateConnectionString(B.Adres, B.Nazwa, Baza.Login, Baza.Haslo);

    public void Dispose() => B.Dispose();

    [Fact]
    public void KonfiguracjaZapisanaWBazie_WracaNaLiscieIPoNazwiePSZ()
    {
        // The settings that the singleton writes go to a new temporary data folder.
        Application.KatalogDanych = Directory.CreateTempSubdirectory().FullName;
        var Ustawienia = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton;
        Ustawienia.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.NazwaPSZ, "Kuchnia"));
        Ustawienia.KonfiguracjaNaStart();

        // The saved configuration comes back grouped by Kolekcja. Group 1 holds the general lines
        // with the enum name in Parametry, so they are compared as sorted (key, value) pairs.
        // Groups 2 and 3 hold the bill and bill line schemas, compared in the order the settings
        // list them.
        Assert.True(SQLDostep.ZapiszKonfiguracjeKDS());

        Assert.Equal(new[] { "Kuchnia" }, SQLDostep.PobierzListeKonfiguracji());
        var Dane = SQLDostep.PobierzKonfiguracjeKDS("Kuchnia").ToLookup(X => X.Kolekcja);
        Assert.Equal(Ustawienia.ListaKonfiguracjaOgolnej.Select(X => ((EnumDefinicjaLinijkiKonfiguracji)X.Id, X.Dane)).Order(),
            Dane[1].Select(X => (Enum.Parse<EnumDefinicjaLinijkiKonfiguracji>(X.Parametry), X.Wartosc)).Order());
        Assert.Equal(Ustawienia.Lista_SchematRachunku().Select(X => X.ToStringData()), Dane[2].Select(X => X.Wartosc));
        Assert.Equal(Ustawienia.Lista_SchematLinijekRachunku().Select(X => X.ToStringData()), Dane[3].Select(X => X.Wartosc));
    }

    [Fact]
    public void Bufor_CzytaRachunekZLinijkami_APotemTylkoZmienionaLinijke()
    {
        B.Wykonaj("""
            INSERT INTO LOK_Lokale (LOK_ID) VALUES (1);
            INSERT INTO SSG_StanowiskaSprzedazyGrupy VALUES (1, 3, 1);
            INSERT INTO SSP_StanowiskaSprzedazy VALUES (1, 'Sala', 'S', 1);
            INSERT INTO PSZ_PrintSpoolerZamowienia (PSZ_ID, PSZ_Nazwa) VALUES (1, 'Kuchnia');
            INSERT INTO KAT_Kategorie (KAT_ID, KAT_KGRID) VALUES (1, 1), (2, 2);
            INSERT INTO PXS_PszXSsp VALUES (1, 1, 1, 1);
            INSERT INTO JEM_JednostkiMiary (JEM_ID, JEM_Nazwa) VALUES (1, 'szt'), (2, 'g');
            INSERT INTO ART_Artykuly (ART_ID, ART_Nazwa, ART_JEMIDSprzedazy) VALUES (1, 'Pizza', 1), (2, 'Ser', 2), (3, 'Sok', 1);
            INSERT INTO AXK_ArtXKat (AXK_ID, AXK_ARTID, AXK_KATID) VALUES (1, 1, 1), (2, 2, 1), (3, 3, 2);
            INSERT INTO TOR_TypyOtwarciaRachunku (TOR_ID, TOR_CzyNaWynos) VALUES (1, true);
            INSERT INTO OPR_Operatorzy (OPR_ID, OPR_Nazwisko, OPR_Imie) VALUES (1, 'Kowalski', 'Jan');
            INSERT INTO DSN_DokumentyZmian (DSN_ID, DSN_SSGID) VALUES (1, 1);
            INSERT INTO DSR_DokumentySprzedazyRachunki (DSR_ID, DSR_NrRachunku, DSR_TORID, DSR_OPRID, DSR_DSNID) VALUES (10, 7, 1, 1, 1), (11, 8, 1, 1, 1);
            INSERT INTO DSL_DokumentySprzedazyLinijki (DSL_ID, DSL_DSRID, DSL_DSLIDPowiazana, DSL_ARTID, DSL_KolejnoscPodawania, DSL_DLTID,
                DSL_Ilosc, DSL_CenaSprzedazyBrutto, DSL_DLSID, DSL_OPRID, DSL_SSPID, DSL_DSNID)
            VALUES (100, 10, NULL, 1, 2, 1, 2, 12.50, 3, 1, 1, 1), (101, 10, NULL, 1, 1, 1, 1, 8, 3, 1, 1, 1), (102, 10, 100, 2, 0, 5, 1, 0, 3, 1, 1, 1),
                   (103, 11, NULL, 1, 1, 1, 1, 5, 3, 1, 1, 1), (104, 10, NULL, 3, 1, 1, 1, 4, 3, 1, 1, 1);
            """);
        Biezace.NazwaPSZ = "Kuchnia";
        var Bufor = BuforRachunkow.Instance;

        // On the first read everything is new, so both "new" flags must come back set.
        Assert.True(Bufor.Synchro());
        Assert.True(Bufor.PobierzDSN());
        Assert.True(Bufor.PobierzDSR(out var NowyRachunek, out _) && NowyRachunek);
        Assert.True(Bufor.PobierzDSL(out var NowaLinijka, out _) && NowaLinijka);

        var Linie = Bufor.GetListaDSL();
        var R = Bufor.FromDSRDSL(Bufor.GetListaDSR().Single(X => X.DSR_ID == 10), Linie);
        Assert.Equal((7, "Kowalski Jan", true), (R.DSR_NrRachunku, R.OPR_NazwiskoIImie, R.TOR_CzyNaWynos));
        Assert.Equal(new long[] { 101, 100 }, R.Linijki.Select(X => X.DSL_ID));
        Assert.Equal(new[] { 0, 1 }, R.Linijki.Select(X => X.Pozycja));
        // 2 x 12.50 + 1 x 8 = 33.00; neither Ser's zero price nor Sok's 4 is counted.
        Assert.Equal(33.00m, R.DSR_KwotaRachunku);
        var S = Assert.Single(R.Linijki[1].Skladniki);
        Assert.Equal(("Ser", "g", EnumRodzajSkladnika.Dodany), (S.ART_Nazwa, S.JMS, S.DSL_DLTID));

        // After one changed line, the bill read reports no change at all, and the line read
        // reports a changed line but not a new one.
        B.Wykonaj("UPDATE DSL_DokumentySprzedazyLinijki SET DSL_Ilosc = 3 WHERE DSL_ID = 100");
        Assert.True(Bufor.PobierzDSR(out _, out var JakisRachunek));
        Assert.False(JakisRachunek);
        Assert.True(Bufor.PobierzDSL(out NowaLinijka, out var JakasLinijka));
        Assert.True(JakasLinijka && !NowaLinijka);
        var Po = Bufor.GetListaDSL().ToDictionary(X => X.DSL_ID);
        Assert.Equal(3m, Po[100].DSL_Ilosc);
        Assert.All(Linie.Where(X => X.DSL_ID != 100), X => Assert.Same(X, Po[X.DSL_ID]));

        // The shift lost to one failed read and back: all its bills and lines are read again, not only the line changed meanwhile.
        SQLDostep.CreateConnectionString(B.Adres, B.Nazwa, Baza.Login, "inne");
        Assert.False(Bufor.PobierzDSN());
        SQLDostep.CreateConnectionString(B.Adres, B.Nazwa, Baza.Login, Baza.Haslo);
        B.Wykonaj("UPDATE DSL_DokumentySprzedazyLinijki SET DSL_Ilosc = 2 WHERE DSL_ID = 103");
        Assert.True(Bufor.PobierzDSN() && Bufor.PobierzDSR(out _, out _) && Bufor.PobierzDSL(out _, out _));
        Assert.Equal(new long[] { 10, 11 }, Bufor.GetListaDSR().Select(X => X.DSR_ID).Order());
        Assert.Equal(new long[] { 100, 101, 102, 103, 104 }, Bufor.GetListaDSL().Select(X => X.DSL_ID).Order());
    }

    [Fact]
    public void ZmianaStanuLinijki_ZapisujeStanIPrzesuwaSemafor()
    {
        B.Wykonaj("""
            INSERT INTO DSR_DokumentySprzedazyRachunki (DSR_ID, DSR_NrRachunku, DSR_TORID, DSR_OPRID, DSR_DSNID) VALUES (10, 7, 1, 1, 1);
            INSERT INTO DSL_DokumentySprzedazyLinijki (DSL_ID, DSL_DSRID, DSL_ARTID, DSL_Ilosc, DSL_DLSID, DSL_OPRID, DSL_SSPID, DSL_DSNID)
            VALUES (100, 10, 1, 1, 3, 1, 1, 1);
            """);

        Assert.Equal(0, SQLObiekty.DSL_ZmienStanZamowienia(999, 1, 1, 5));
        Assert.Equal(DateTime.MinValue, SQLDostep.fnSEM_Semafory().CzasZmianyRachunkowKDS);

        Assert.Equal(1, SQLObiekty.DSL_ZmienStanZamowienia(100, 1, 1, 5));
        Assert.Equal(5, Convert.ToInt32(B.Wartosc("SELECT DSL_DLSID FROM DSL_DokumentySprzedazyLinijki WHERE DSL_ID = 100")));
        // The database keeps the semaphore one second before the time held in Biezace, cut to
        // whole seconds. For example, 12:00:05.700 in memory minus 1 s is 12:00:04.700, which is
        // stored as 12:00:04.
        var Zapisany = Biezace.SEM_SemaforyData.CzasZmianyRachunkowKDS.AddSeconds(-1);
        Assert.Equal(Zapisany.AddTicks(-(Zapisany.Ticks % TimeSpan.TicksPerSecond)), SQLDostep.fnSEM_Semafory().CzasZmianyRachunkowKDS);
    }

    [Fact]
    public void JednoMiejsceKDS_DrugiDostajeJeDopieroGdyPierwszySieZatrzyma()
    {
        // Both managers compete for the single slot. The second one retries every 100 ms, which
        // lets it take the slot soon after the first stops.
        using var Pierwszy = new KdsSqlLockManager(SQLDostep.connectionString, 1);
        using var Drugi = new KdsSqlLockManager(SQLDostep.connectionString, 1, keepAliveInterval: TimeSpan.FromMilliseconds(100));

        Assert.True(Pierwszy.Start());
        Assert.Equal("KDS0", Pierwszy.AcquiredResource);
        Assert.False(Drugi.Start());
        Assert.Null(Drugi.AcquiredResource);

        Pierwszy.Stop();
        // Clearing the pools ensures that no idle pooled connection opened by the first manager
        // stays open on the server.
        SqlConnection.ClearAllPools();
        Assert.True(SpinWait.SpinUntil(() => Drugi.AcquiredResource == "KDS0", TimeSpan.FromSeconds(10)));
    }

    [Fact]
    public void BlednePolecenie_DajePustyWynikIKomunikatSerwera()
    {
        // A failing command returns a DataSet with no tables rather than throwing, and the
        // server's message is kept in OstatniBlad. The table name is matched ignoring case.
        var Wynik = SQLDostep.PobierzDataSet("SELECT * FROM BrakTabeli");

        Assert.Empty(Wynik.Tables);
        Assert.Contains("braktabeli", SQLDostep.OstatniBlad, StringComparison.OrdinalIgnoreCase);
    }
}
