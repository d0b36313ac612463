/*
 * Checks that a bill header item and a bill line item, saved through the settings singleton, read
 * back with the same fields and the same ToStringData text. It also checks that FromStringData
 * rejects a line record with only two fields.
 */
using Android.App;
using SelteNex;
using Xunit;

namespace KDS.Tests;

// Schemat nagłówka i linijek rachunku zapisany jako tekst (SharedPreferences, baza) wraca bez zmian.
[Collection("Stan aplikacji")]
public class SchematRachunkuTests
{
    /// <summary>
    /// A fresh data folder means Assert.Single sees only the two items saved here.
    /// </summary>
    public SchematRachunkuTests() => Application.KatalogDanych = Directory.CreateTempSubdirectory().FullName;

    [Fact]
    public void SchematNaglowkaILinijki_WracaZToStringDataPrzezFromStringData()
    {
        var Ustawienia = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton;
        // The text mixes ';', quotes and '|' to show that they survive being stored as text.
        var Naglowek = new KonfiguracjaRachunku { PozycjaRachunku = 5, DefinicjaRachunku = EnumPozycjeRachunku.NumerStolika, TekstWyswietlany = "Stół; \"7\"|x", WielkoscCzcionki = 18, CzyPogrubienie = true };
        var Linijka = new KonfiguracjaLinijkiRachunku { PozycjaLinijki = 3, DefinicjaLinijki = EnumPozycjeLinijekRachunku.Ilosc, TekstWyswietlany = "2", CzyKursywa = true, CzyPodkreslenie = true };
        Ustawienia.ZapiszSchematRachunku(Naglowek);
        Ustawienia.ZapiszSchematLinijekRachunku(Linijka);

        var NaglowekOdczytany = Assert.Single(Ustawienia.Lista_SchematRachunku());
        var LinijkaOdczytana = Assert.Single(Ustawienia.Lista_SchematLinijekRachunku());

        Assert.Equal((5, EnumPozycjeRachunku.NumerStolika, "Stół; \"7\"|x"), (NaglowekOdczytany.PozycjaRachunku, NaglowekOdczytany.DefinicjaRachunku, NaglowekOdczytany.TekstWyswietlany));
        Assert.Equal(Naglowek.ToStringData(), NaglowekOdczytany.ToStringData());
        Assert.Equal((3, EnumPozycjeLinijekRachunku.Ilosc), (LinijkaOdczytana.PozycjaLinijki, LinijkaOdczytana.DefinicjaLinijki));
        Assert.Equal(Linijka.ToStringData(), LinijkaOdczytana.ToStringData());
        // "3;Ilosc" holds only the position and definition, so FromStringData gives null rather
        // than a partial item.
        Assert.Null(KonfiguracjaLinijkiRachunku.FromStringData("3;Ilosc"));
    }
}
