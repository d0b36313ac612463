using System.Reflection;
using SelteNex;
using SelteNex.Klasy;
using SelteNex.NowePobieranie;
using Xunit;

namespace KDS.Tests;

// Rachunek na ekran budowany z wierszy DSR i DSL, z artykułami ze słownika bufora.
[Collection("Stan aplikacji")]
public class BuforRachunkowTests
{
    [Fact]
    public void FromDSRDSL_BudujeRachunekZLinijkamiISkladnikami()
    {
        var Bufor = BuforRachunkow.Instance;
        var Artykuly = (Dictionary<int, ART>)typeof(BuforRachunkow).GetField("_art", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Bufor);
        Artykuly[1] = new ART { ART_ID = 1, ART_Nazwa = "Pizza", JMS = "szt" };
        Artykuly[2] = new ART { ART_ID = 2, ART_Nazwa = "Ser", JMS = "g" };
        var Linie = new List<DSL>
        {
            new DSL { DSL_ID = 100, DSL_DSRID = 10, DSL_ARTID = 1, DSL_KolejnoscPodawania = 2, DSL_Ilosc = 2, DSL_CenaSprzedazyBrutto = 12.50m },
            new DSL { DSL_ID = 101, DSL_DSRID = 10, DSL_ARTID = 1, DSL_KolejnoscPodawania = 1, DSL_Ilosc = 1, DSL_CenaSprzedazyBrutto = 8m },
            new DSL { DSL_ID = 102, DSL_DSRID = 10, DSL_DSLIDPowiazana = 100, DSL_ARTID = 2, DSL_DLTID = 5, DSL_Ilosc = 1 },
            new DSL { DSL_ID = 103, DSL_DSRID = 11, DSL_ARTID = 1 },
            new DSL { DSL_ID = 104, DSL_DSRID = 10, DSL_ARTID = 3 },
        };

        var R = Bufor.FromDSRDSL(new DSR { DSR_ID = 10, DSR_NrRachunku = 7 }, Linie);

        Assert.Equal(7, R.DSR_NrRachunku);
        Assert.Equal(new long[] { 101, 100 }, R.Linijki.Select(X => X.DSL_ID));
        Assert.Equal(new[] { 0, 1 }, R.Linijki.Select(X => X.Pozycja));
        Assert.Equal(33.00m, R.DSR_KwotaRachunku);
        var S = Assert.Single(R.Linijki[1].Skladniki);
        Assert.Equal(("Ser", "g", EnumRodzajSkladnika.Dodany), (S.ART_Nazwa, S.JMS, S.DSL_DLTID));
        Assert.True(R.TOR_CzyInne);
    }
}
