namespace SelteNex
{
    /// <summary>
    /// Ekran główny (Biezace.EkranGlowny); jego treść dochodzi z ekranem rachunków.
    /// </summary>
    public partial class MainActivity
    {
    }
}
