using SelteNex.Klasy;
using Xunit;

namespace KDS.Tests;

// Rules of the conversions from database values that every mapper and the saved configuration rest on.
public class ZasadyDanychTests
{
    [Fact]
    public void UniwersalnyString_ZamieniaWartosciZBazyNaTekst()
    {
        Assert.Equal("", WalkaZNullami.UniwersalnyString(DBNull.Value));
        Assert.Equal("1", WalkaZNullami.UniwersalnyString(true));
        Assert.Equal("0", WalkaZNullami.UniwersalnyString(false));
        Assert.Equal("2024.03.05 07:09", WalkaZNullami.UniwersalnyString(new DateTime(2024, 3, 5, 7, 9, 0)));
        Assert.Equal("", WalkaZNullami.UniwersalnyString(1.5d));
    }
}
