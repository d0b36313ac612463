using Android.App;
using KDS.Tests.Pomoc;
using SelteNex;
using SelteNex.Pomocnicze;
using Xunit;

namespace KDS.Tests;

// Issue 11: RACHUNEK in the settings: the header and line editors, their preview, the display and ingredient fonts,
// and the main screen's cards laid out by what was saved.
[Collection("Stan aplikacji")]
public class KonfiguracjaRachunkuTests
{
    private const string Stanowisko = """
        INSERT INTO ZMI_Zmienne (ZMI_IloscKDS) VALUES (1);
        INSERT INTO LOK_Lokale (LOK_ID) VALUES (1);
        INSERT INTO SSG_StanowiskaSprzedazyGrupy (SSG_ID, SSG_Nr, SSG_LOKID) VALUES (1, 1, 1);
        INSERT INTO SSP_StanowiskaSprzedazy (SSP_ID, SSP_Nazwa, SSP_SSGID) VALUES (1, 'Sala', 1);
        INSERT INTO STA_Stanowiska (STA_ID, STA_Nr, STA_SSPID) VALUES (1, 1, 1);
        INSERT INTO PSZ_PrintSpoolerZamowienia (PSZ_ID, PSZ_Nazwa, PSZ_STAID) VALUES (1, 'KUCHNIA', 1);
        INSERT INTO KAT_Kategorie (KAT_ID, KAT_Nazwa) VALUES (1, 'Dania');
        INSERT INTO PXS_PszXSsp (PXS_ID, PXS_PSZID, PXS_SSPID, PXS_KATID) VALUES (1, 1, 1, 1);
        INSERT INTO ART_Artykuly (ART_ID, ART_Nazwa) VALUES (1, 'Pizza Capri');
        INSERT INTO AXK_ArtXKat (AXK_ID, AXK_ARTID, AXK_KATID) VALUES (1, 1, 1);
        INSERT INTO TOR_TypyOtwarciaRachunku (TOR_ID, TOR_CzyWymagaWskazaniaStolika) VALUES (1, true);
        INSERT INTO STO_Stoliki (STO_ID, STO_Nr) VALUES (1, 5);
        INSERT INTO OPR_Operatorzy (OPR_ID, OPR_Skrot, OPR_PIN) VALUES (1, 'KDS', 1234);
        INSERT INTO DSN_DokumentyZmian (DSN_ID, DSN_SSGID) VALUES (1, 1);
        INSERT INTO DSR_DokumentySprzedazyRachunki (DSR_ID, DSR_NrRachunku, DSR_TORID, DSR_STOID, DSR_OPRID, DSR_DSNID) VALUES (1, 101, 1, 1, 1, 1);
        INSERT INTO DSL_DokumentySprzedazyLinijki (DSL_ID, DSL_Ilosc, DSL_ARTID, DSL_InformacjeDoKuchni, DSL_DataZamowienia, DSL_OPRID, DSL_DLSID, DSL_DSRID, DSL_SSPID, DSL_DSNID)
            VALUES (1, 1, 1, 'Bez cebuli', LOCALTIMESTAMP, 1, 3, 1, 1, 1);
        """;

    private static string Wyslij(Host Host, params string[] Polecenia) => string.Concat(Polecenia.Select(Host.Wyslij));

    [Fact]
    public void NumerStolikaWNaglowkuIInfoWLinijce_PodgladIKarta_CzcionkiPoRestarcie()
    {
        using var B = new Baza();
        B.Wykonaj(Stanowisko);
        var Dane = Application.KatalogDanych = Directory.CreateTempSubdirectory().FullName;
        var Ustawienia = new ObslugaPrefencjiDoZapisuKonfiguracji();
        foreach (var (Klucz, Wartosc) in new[] { (EnumDefinicjaLinijkiKonfiguracji.Serwer, B.Adres), (EnumDefinicjaLinijkiKonfiguracji.BazaDanych, B.Nazwa),
                     (EnumDefinicjaLinijkiKonfiguracji.User, Baza.Login), (EnumDefinicjaLinijkiKonfiguracji.Haslo, Baza.Haslo), (EnumDefinicjaLinijkiKonfiguracji.NazwaPSZ, "KUCHNIA"),
                     (EnumDefinicjaLinijkiKonfiguracji.NumerStanowiska, "1"), (EnumDefinicjaLinijkiKonfiguracji.SkrotOperatora, "KDS") })
            Ustawienia.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(Klucz, Wartosc));
        using (var Host = new Host(Dane))
        {
            Host.CzekajNa("\"101\"");
            // The first empty slot of the header gets the table number, bold, size 20.
            Host.Menu("1234");
            Wyslij(Host, "tap Konfiguracja Rachunku", "tap Nagłówek", "tap Numer stolika", "tap Brak");
            Assert.Contains("\"Font dla Numer stolika\"", Host.Wyslij("dump"));
            Wyslij(Host, "type editTextWielkoscFontu 20", "tap switchPogrubienie", "tap Zapisz");
            Assert.Contains("TOAST: Pomyślnie zapisano schemat nagłówka rachunku", Host.Wyslij("tap btnZatwierdz"));
            Assert.Contains("#naglowek3 \"21\"", Wyslij(Host, "tap btnPodglad", "dump", "back"));

            // A line field, previewed before saving, then saved by leaving the editor.
            Wyslij(Host, "tap Lista", "tap Info. dla kuchni", "tap Brak", "tap Zapisz");
            Assert.Contains("#pole5 \"Info. dla kuchni\"", Wyslij(Host, "tap btnPodglad", "dump", "back"));
            Assert.Contains("TOAST: Pomyślnie zapisano schemat linijek rachunku", Host.Wyslij("tap Lista"));

            Wyslij(Host, "tap textViewWybierzCzcionke", "tap Alex", "type editTextWielkoscCzcionki 18");
            Assert.Contains("TOAST: Pomyślnie nadpisano czcionkę", Host.Wyslij("tap buttonAccOk"));
            // The ingredients' size is saved when their dialog is cancelled.
            Wyslij(Host, "tap textViewKonfiguracjaSkładników", "tap B", "type editTextWKCSWielkoscCzcionki 16", "back", "quit");
        }
        var Naglowek = Ustawienia.Lista_SchematRachunku()[2];
        Assert.Equal((EnumPozycjeRachunku.NumerStolika, 20, true, false), (Naglowek.DefinicjaRachunku, Naglowek.WielkoscCzcionki, Naglowek.CzyPogrubienie, Naglowek.CzyKursywa));
        Assert.Equal(EnumPozycjeLinijekRachunku.InformacjeDlaKuchni, Ustawienia.Lista_SchematLinijekRachunku()[4].DefinicjaLinijki);

        using var Ponownie = new Host(Dane);
        var Karta = Ponownie.CzekajNa("#pole5 \"Bez cebuli\"");
        Assert.Contains("#naglowek3 \"5\"", Karta);
        Assert.Contains("#pole5 \"Bez cebuli\"", Karta);
        Ponownie.Menu("1234");
        var Czcionki = Wyslij(Ponownie, "tap Konfiguracja Rachunku", "dump", "tap textViewKonfiguracjaSkładników", "dump");
        Ustawienia.KonfiguracjaNaStart();
        Pomocnicza.PrzypiszNoweKolory();
        foreach (var Tekst in new[] { "#textViewWybierzCzcionke \"Alex\"", "#editTextWielkoscCzcionki \"18\"", "#editTextWKCSWielkoscCzcionki \"16\"",
                     $"#buttonFDUstawienia_Pogrubienie \"B\" tint={Pomocnicza.KolorHoveru}", $"#buttonFDUstawienia_Kursywa \"I\" tint={Pomocnicza.KolorMenu}" })
            Assert.Contains(Tekst, Czcionki);
    }
}
