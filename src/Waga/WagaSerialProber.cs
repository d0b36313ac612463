using Hoho.Android.UsbSerial.Driver;

namespace SelteNex.Waga
{
    /// <summary>
    /// Wyszukuje sterowniki podłączonych urządzeń USB-szeregowych według tablicy producentów i produktów.
    /// </summary>
    public class WagaSerialProber : UsbSerialProber
    {
        public WagaSerialProber(ProbeTable probeTable) : base(probeTable) { }
    }
}
