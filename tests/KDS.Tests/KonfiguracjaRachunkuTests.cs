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
    private static string Wyslij(Host Host, params string[] Polecenia) => string.Concat(Polecenia.Select(Host.Wyslij));

    [Fact]
    public void NumerStolikaWNaglowkuIInfoWLinijce_PodgladIKarta_CzcionkiPoRestarcie()
    {
        using var B = new Baza();
        // The main screen's station and bills, the Pizza Capri line of bill 101 (table 5) with kitchen info.
        B.Wykonaj(EkranGlownyTests.Dane + "UPDATE DSL_DokumentySprzedazyLinijki SET DSL_InformacjeDoKuchni = 'Bez cebuli' WHERE DSL_ID = 1;");
        EkranGlownyTests.Ustawienia(B);
        var Dane = Application.KatalogDanych;
        var Ustawienia = new ObslugaPrefencjiDoZapisuKonfiguracji();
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

            // A line field, previewed before saving (under the header just saved), then saved by leaving the editor.
            Wyslij(Host, "tap Lista", "tap Info. dla kuchni", "tap Brak", "tap Zapisz");
            var PodgladLinijki = Wyslij(Host, "tap btnPodglad", "dump", "back");
            Assert.Contains("#pole5 \"Info. dla kuchni\"", PodgladLinijki);
            Assert.Contains("#naglowek3 \"21\"", PodgladLinijki);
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
