using Android.App;
using KDS.Tests.Pomoc;
using SelteNex;
using Xunit;

namespace KDS.Tests;

// Issue 7: the main screen's operations on the lines: select, ZATWIERDZ (with the waiter message), COFNIJ, RECEPTURA, MENU's PIN.
[Collection("Stan aplikacji")]
public class OperacjeTests
{
    // EkranGlownyTests' station and bills, with a fourth line, another waiter (on bill 102 and on Zupa of bill 101)
    // and the recipe of Pizza Capri (for two portions).
    private const string Dane = EkranGlownyTests.Dane + """
        INSERT INTO ART_Artykuly (ART_ID, ART_Nazwa) VALUES (4, 'Kawa');
        INSERT INTO AXK_ArtXKat (AXK_ID, AXK_ARTID, AXK_KATID) VALUES (4, 4, 1);
        INSERT INTO DSL_DokumentySprzedazyLinijki (DSL_ID, DSL_Ilosc, DSL_ARTID, DSL_DataZamowienia, DSL_OPRID, DSL_DLSID, DSL_DSRID, DSL_SSPID, DSL_DSNID)
            VALUES (5, 1, 4, LOCALTIMESTAMP, 1, 3, 1, 1, 1);
        INSERT INTO OPR_Operatorzy (OPR_ID, OPR_Skrot) VALUES (2, 'ANNA');
        UPDATE DSR_DokumentySprzedazyRachunki SET DSR_OPRID = 2 WHERE DSR_ID = 2;
        UPDATE DSL_DokumentySprzedazyLinijki SET DSL_OPRID = 2 WHERE DSL_ID = 2;
        INSERT INTO JEM_JednostkiMiary (JEM_ID, JEM_Nazwa) VALUES (1, 'kg');
        INSERT INTO ART_Artykuly (ART_ID, ART_Nazwa, ART_JEMIDZawartosci) VALUES (10, 'Ser', 1), (11, 'Szynka', 1);
        INSERT INTO REN_RecepturyNaglowki (REN_ID, REN_ARTID, REN_Nazwa, REN_IloscPorcji) VALUES (1, 1, 'Capri', 2);
        INSERT INTO REL_RecepturyLinijki (REL_RENID, REL_ARTID, REL_Ilosc) VALUES (1, 10, 0.4), (1, 11, 0.3);
        """;

    private static string Stany(Baza B) => Stany(B, 1, 2, 3, 5);

    // The states of the lines given, in that order, joined with ",".
    internal static string Stany(Baza B, params int[] Id) => string.Join(",", Id.Select(i => B.Wartosc("SELECT DSL_DLSID FROM DSL_DokumentySprzedazyLinijki WHERE DSL_ID = $1", (long)i)));

    // The tint of a line's row (the selection's highlight) from a dump, "" without one.
    private static string Podswietlenie(string Zrzut, string Artykul)
    {
        var Linie = Zrzut.Split('\n');
        int i = Array.FindLastIndex(Linie, L => L.Contains($"#pole1 \"{Artykul}\""));
        var Wiersz = Linie.Take(i).Last(L => L.Contains("#constraintLayoutLinijka"));
        return Wiersz.Contains(" tint=") ? Wiersz[(Wiersz.IndexOf(" tint=") + 6)..].Trim() : "";
    }

    [Fact]
    public void Linijki_ZatwierdzCofnijRecepturaIPin()
    {
        using var B = new Baza();
        B.Wykonaj(Dane);
        EkranGlownyTests.Ustawienia(B, (EnumDefinicjaLinijkiKonfiguracji.CyklZyciaRachunku, "3,7,9"), (EnumDefinicjaLinijkiKonfiguracji.CzyZmianaTypowOperacjiPoKolei, "true"),
            (EnumDefinicjaLinijkiKonfiguracji.CzyWysylacWiadomoscDoKelnera, "true"), (EnumDefinicjaLinijkiKonfiguracji.CzyPotwierdzenieZatwierdzenia, "true"));
        var Ustawienia = new ObslugaPrefencjiDoZapisuKonfiguracji();
        foreach (var (Pozycja, Pole) in new[] { ((byte)1, EnumPozycjeLinijekRachunku.NazwaArtykulu), ((byte)2, EnumPozycjeLinijekRachunku.DLSOPIS) })
            Ustawienia.ZapiszSchematLinijekRachunku(new KonfiguracjaLinijkiRachunku { PozycjaLinijki = Pozycja, DefinicjaLinijki = Pole });

        using (var Host = new Host(Application.KatalogDanych))
        {
            Host.CzekajNa("\"Frytki\"");
            Assert.Contains("TOAST: Żaden element nie jest zaznaczony", Host.Wyslij("tap ZATWIERDZ"));
            Assert.Equal("3,3,3,3", Stany(B));

            // Two lines of bill 101 (one of them taken by another waiter than the bill's) and one of bill 102; Kawa stays.
            foreach (var Artykul in new[] { "Pizza Capri", "Zupa", "Frytki", "Kawa", "Kawa" })
                Host.Wyslij("tap " + Artykul);
            var Zaznaczone = Host.Wyslij("dump");
            Assert.NotEqual("", Podswietlenie(Zaznaczone, "Zupa"));
            Assert.Equal("", Podswietlenie(Zaznaczone, "Kawa"));
            Assert.Contains("\"Czy jesteś pewny?\"", Host.Wyslij("tap ZATWIERDZ") + Host.Wyslij("dump"));
            Assert.Equal("3,3,3,3", Stany(B));
            Host.Wyslij("tap Tak");
            Assert.Equal("7,7,7,3", Stany(B));
            var Po = Host.Wyslij("dump");
            Assert.Equal(3, Po.Split("#pole2 \"Do odebrania\"").Length - 1);
            Assert.Equal("", Podswietlenie(Po, "Zupa"));
            Assert.Equal("1:Pizza Capri,Zupa;2:Frytki", B.Wartosc("""
                SELECT string_agg(WIA_OPRID || ':' || (SELECT string_agg(a.ART_Nazwa, ',' ORDER BY a.ART_ID) FROM ART_Artykuly a WHERE strpos(WIA_Tresc, a.ART_Nazwa) > 0), ';' ORDER BY WIA_OPRID)
                FROM WIA_Wiadomosci
                """));

            // Undo; the selection made meanwhile keeps its highlight over the redraw.
            Host.Wyslij("tap Pizza Capri");
            Host.Wyslij("tap COFNIJ");
            Assert.Equal("3,3,3,3", Stany(B));
            // Kawa shows "Zamówiony" throughout, so the wait is for the three lines to leave "Do odebrania".
            var Odswiezone = Host.CzekajAzZniknie("Do odebrania");
            Assert.Equal(4, Odswiezone.Split("#pole2 \"Zamówiony\"").Length - 1);
            Assert.NotEqual("", Podswietlenie(Odswiezone, "Pizza Capri"));

            var Receptura = Host.Wyslij("tap RECEPTURA") + Host.Wyslij("dump");
            Assert.Contains("\"Ser  0.2 kg\\nSzynka  0.15 kg\"", Receptura);
            Host.Wyslij("tap OK");

            Assert.Contains("TOAST: Błędne hasło", Host.Menu("4321"));
            Assert.Contains("#ekranGlowny", Host.Wyslij("dump"));
            Assert.Contains("START: ConfigAcivity", Host.Menu("1234"));
            Host.Wyslij("quit");
        }

        // Not one by one (and with no question): the line goes to this KDS's last state at once and leaves the card.
        foreach (var Klucz in new[] { EnumDefinicjaLinijkiKonfiguracji.CzyZmianaTypowOperacjiPoKolei, EnumDefinicjaLinijkiKonfiguracji.CzyPotwierdzenieZatwierdzenia })
            Ustawienia.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(Klucz, "false"));
        using var Ponownie = new Host(Application.KatalogDanych);
        Ponownie.CzekajNa("\"Kawa\"");
        Ponownie.Wyslij("tap Kawa");
        Ponownie.Wyslij("tap ZATWIERDZ");
        Assert.Equal("3,3,3,9", Stany(B));
        Assert.DoesNotContain("\"Kawa\"", Ponownie.Wyslij("dump"));
    }
}
