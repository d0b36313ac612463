using System.Net;
using System.Net.Sockets;
using System.Text;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using SelteNex;
using SelteNex.Views;
using Xunit;

namespace KDS.Tests;

// Drukarki: okno drukarki (SelectPrinter) z wydrukiem próbnym na drukarce bluetooth stand-inu i na sieciowej,
// zapis ustawień, i wydruk kuchenny zaznaczonych linijek.
[Collection("Stan aplikacji")]
public class DrukarkiTests : IDisposable
{
    readonly string PlikBT;
    readonly TcpListener Sluchacz = new(IPAddress.Loopback, 0);

    public DrukarkiTests()
    {
        Application.KatalogDanych = Directory.CreateTempSubdirectory().FullName;
        PlikBT = Path.Combine(Application.KatalogDanych, "drukarka.bin");
        Environment.SetEnvironmentVariable("KDS_DRUKARKA_BT", "Drukarka=" + PlikBT);
        Sluchacz.Start();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("KDS_DRUKARKA_BT", null);
        Sluchacz.Stop();
    }

    [Fact]
    public async Task Drukarka_PrzetestujIZapisz_BluetoothIWifi_ZostajaPoRestarcie()
    {
        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LinijkeKonfiguracji(new KonfiguracjaLinijka(EnumDefinicjaLinijkiKonfiguracji.PrinterFontSize_NazwaNumerStolika, "29,33,17"));
        View Okno = OtworzOknoDrukarki();
        Wpisz(Okno, Resource.Id.textView_NazwaBluetoothET, "drukarka");
        Wpisz(Okno, Resource.Id.textView_FooterDrukuET, "ELZ-RP332A");

        Dotknij(Okno, Resource.Id.button1);
        Dotknij(Okno, Resource.Id.button2);

        string Przyklad = File.ReadAllText(PlikBT, Encoding.Latin1);
        Assert.Contains("\x1d!\x11Numer stolika\n", Przyklad);
        Assert.EndsWith("\n\x1b" + "B\x02\x03", Przyklad);
        Okno = PoRestarcie();
        Assert.True(Okno.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyBluetooth).Checked);
        Assert.Equal("Drukarka", Tekst(Okno, Resource.Id.textView_NazwaBluetoothET));

        Okno.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyWifi).Checked = true;
        Wpisz(Okno, Resource.Id.textView_AdressWifiET, "127.0.0.1");
        string Port = ((IPEndPoint)Sluchacz.LocalEndpoint).Port.ToString();
        Wpisz(Okno, Resource.Id.textView_PortWifiET, Port);
        var Odebrane = Odbierz();
        Dotknij(Okno, Resource.Id.button1);
        Dotknij(Okno, Resource.Id.button2);

        Assert.Equal(Przyklad, await Odebrane);
        Okno = PoRestarcie();
        Assert.True(Okno.FindViewById<SwitchCompat>(Resource.Id.SwitchCompat_CzyWifi).Checked);
        Assert.Equal(("127.0.0.1", Port, "27,66,2,3"), (Tekst(Okno, Resource.Id.textView_AdressWifiET), Tekst(Okno, Resource.Id.textView_PortWifiET), Tekst(Okno, Resource.Id.textView_FooterDrukuET)));
    }

    [Fact]
    public void Drukarka_NazwaBezSparowanejDrukarki_DajeBladIZapisWylaczaDrukowanie()
    {
        View Okno = OtworzOknoDrukarki();
        Wpisz(Okno, Resource.Id.textView_NazwaBluetoothET, "Inna");
        var (Wyjscie, Konsola) = (new StringWriter(), Console.Out);
        Console.SetOut(Wyjscie);

        Dotknij(Okno, Resource.Id.button1);
        Dotknij(Okno, Resource.Id.button2);

        Console.SetOut(Konsola);
        Assert.Equal(2, Wyjscie.ToString().Split('\n').Count(X => X == "TOAST: Nie jesteś sparowany z drukarką o takiej nazwie"));
        Assert.False(File.Exists(PlikBT));
        Assert.False(Biezace.CzyDrukowac);
    }

    [Fact]
    public async Task ZatwierdzenieDwochLinijek_WysylaWydrukZeStolikiemLinijkamiKelneremIStopka()
    {
        (Biezace.CzyDrukowac, Biezace.CzyDrukowacWifi) = (true, true);
        Biezace.PrinterName = $"127.0.0.1:{((IPEndPoint)Sluchacz.LocalEndpoint).Port}";
        (Biezace.FooterDruku, Biezace.PrinterFontSize_NazwaNumerStolika, Biezace.PrinterFontSize_Linijki) = ("27,66,2,3", "29,33,17", "29,33,0");
        lock (Biezace.LockRachunki) Biezace.Rachunki = new List<Rachunek>
        {
            new Rachunek { DSR_ID = 10, DSR_NrRachunku = 7, STO_Nr = 5, OPR_NazwiskoIImie = "Kowalski Jan", Linijki = new List<Linijka>
            {
                new Linijka { DSL_ID = 100, DSL_Ilosc = 2, ART_Nazwa = "Żurek" },
                new Linijka { DSL_ID = 101, DSL_Ilosc = 1, ART_Nazwa = "Pizza" },
                new Linijka { DSL_ID = 102, DSL_Ilosc = 1, ART_Nazwa = "Sok" },
            } },
        };
        lock (Biezace.ListaZaznaczonychIDLinijek) { Biezace.ListaZaznaczonychIDLinijek.Clear(); Biezace.ListaZaznaczonychIDLinijek.AddRange(new long[] { 100, 101 }); }
        var Odebrane = Odbierz();

        Assert.Equal("", OperacjeKDS.DrukujInfoDlaDrukarki());

        string Wydruk = await Odebrane;
        Assert.StartsWith("\x1d!\x11Numer stolika:5\n\n\x1d!\x00" + "2Zurek\n1Pizza\n\nKowalski Jan\n", Wydruk);
        Assert.DoesNotContain("Sok", Wydruk);
        Assert.EndsWith("\n\x1b" + "B\x02\x03", Wydruk);
    }

    // Start aplikacji z zapisanymi ustawieniami, potem okno drukarki tak, jak otwiera je wiersz "Wybrana drukarka".
    static View OtworzOknoDrukarki()
    {
        ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.KonfiguracjaNaStart();
        var Budowniczy = new BudowniczyOkna();
        SelectPrinter.CreateView(Budowniczy, (LayoutInflater)Application.Context.GetSystemService(Context.LayoutInflaterService));
        return Budowniczy.Widok;
    }

    sealed class BudowniczyOkna() : AlertDialog.Builder(Application.Context)
    {
        public View Widok;
        public override AlertDialog.Builder SetView(View view) => base.SetView(Widok = view);
    }

    // Ustawienia drukarki tylko z zapisanych; drukowanie włączone.
    static View PoRestarcie()
    {
        (Biezace.PrinterName, Biezace.FooterDruku, Biezace.CzyDrukowac, Biezace.CzyDrukowacWifi) = (null, null, false, false);
        View Okno = OtworzOknoDrukarki();
        Assert.True(Biezace.CzyDrukowac);
        return Okno;
    }

    static void Dotknij(View Okno, int Id) => Okno.FindViewById<View>(Id).PerformClick();

    static void Wpisz(View Okno, int Id, string Tekst) => Okno.FindViewById<EditText>(Id).Text = Tekst;

    static string Tekst(View Okno, int Id) => Okno.FindViewById<EditText>(Id).Text;

    Task<string> Odbierz() => Task.Run(() =>
    {
        using var Klient = Sluchacz.AcceptTcpClient();
        var Bufor = new MemoryStream();
        Klient.GetStream().CopyTo(Bufor);
        return Encoding.Latin1.GetString(Bufor.ToArray());
    });
}
