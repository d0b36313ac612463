/*
 * Writes settings into the preference files of a fresh data folder and reads them back, either
 * directly or through KonfiguracjaNaStart, which fills Biezace and Pomocnicza. The tests cover a
 * value stored under one key and read under another, and saved values mixed with defaults. They
 * also cover the colours PrzypiszNoweKolory takes from the current theme.
 */
using Android.App;
using Android.Graphics;
using SelteNex;
using SelteNex.Pomocnicze;
using Xunit;

namespace KDS.Tests;

// Ustawienia w SharedPreferences stand-inu (pliki w świeżym katalogu danych) i ich wczytanie do Biezace.
[Collection("Stan aplikacji")]
public class UstawieniaTests
{
    /// <summary>
    /// A fresh folder per test means every setting not written here takes its default.
    /// </summary>
    public UstawieniaTests() => Application.KatalogDanych = Directory.CreateTempSubdirectory().FullName;

    [Fact]
    public void UstawienieZapisanePodJednaNazwa_PoRestarcieCzytaSiePodDruga()
    {
        new ObslugaPrefencjiDoZapisuKonfiguracji().Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.WybranyDzwiek, "4"));

        // "4" written under WybranyDzwiek comes back as the int 4 under KtoryDzwiek, so the two
        // share stored data.
        Assert.Equal(4, new ObslugaPrefencjiDoZapisuKonfiguracji().PobierzLinijkeKonfiguracji<int>(EnumDefinicjaLinijkiKonfiguracji.KtoryDzwiek));
    }

    [Fact]
    public void KonfiguracjaNaStart_WypelniaBiezaceZZapisanychIDomyslnych()
    {
        var Ustawienia = ObslugaPrefencjiDoZapisuKonfiguracji.Singleton;
        Ustawienia.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.NazwaSerweraHKDS, "127.0.0.1,1433"));
        // "9,4,7" is expected back sorted as 4, 7, 9, with minimum 4 and maximum 9.
        Ustawienia.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.KonfiguracjaTypowLinijekRachunku, "9,4,7"));
        Ustawienia.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.Inne, "false"));

        // Settings never written here get defaults: bill size 8, sound 1 and the second bill
        // colour.
        Assert.True(Ustawienia.KonfiguracjaNaStart());

        Assert.Equal("127.0.0.1,1433", Biezace.Serwer);
        Assert.Equal(new byte[] { 4, 7, 9 }, Biezace.MozliweTypyLinijek());
        Assert.Equal((4, 9), (Biezace.MinimalnyTypLinijki, Biezace.MaksymalnyTypLinijki));
        Assert.False(Biezace.CzyPokazywacInne);
        Assert.False(Biezace.CzyPokazywacWszystko);
        Assert.Equal(8, Biezace.WielkoscRachunku);
        Assert.Equal(1, Biezace.WybranyDzwiek);
        Assert.Equal(Color.ParseColor("#fffc3c"), Pomocnicza.DrugiKolorRachunkuC);
    }

    [Fact]
    public void PrzypiszNoweKolory_BierzeKoloryBiezacegoMotywu()
    {
        // Sets the theme directly in Biezace, without saving it, before the colours are
        // reassigned.
        Biezace.AktualnyMotyw = EnumMotywyAplikacji.HighContrast;

        Pomocnicza.PrzypiszNoweKolory();

        Assert.Equal(Color.ParseColor("#FAFF00"), Pomocnicza.KolorFontuMenuDolnego);
        Assert.Equal(Color.ParseColor("#191221"), Pomocnicza.KolorMenu.DefaultColor);
        Assert.Equal(Color.ParseColor("#000000"), Pomocnicza.KolorTlaCalosciCST.DefaultColor);
    }
}
