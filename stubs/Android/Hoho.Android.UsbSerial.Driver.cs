// Stand-in for the library part of Hoho.Android.UsbSerial (usb-serial-for-android binding): drivers found by vendor and product id.
using global::Android.Hardware.Usb;

namespace Hoho.Android.UsbSerial.Driver
{
    public enum StopBits { One = 1 }

    public enum Parity { None = 0 }

    public interface IUsbSerialDriver
    {
        UsbDevice Device { get; }
        IList<UsbSerialPort> Ports { get; }
    }

    public abstract class UsbSerialPort
    {
        public abstract void Open(UsbDeviceConnection connection);
        public abstract void SetParameters(int baudRate, int dataBits, StopBits stopBits, Parity parity);
        public abstract int Write(byte[] src, int timeoutMillis);
        public abstract int Read(byte[] dest, int timeoutMillis);
        public abstract bool PurgeHwBuffers(bool flushRX, bool flushTX);
        public abstract void Close();
    }

    public class ProbeTable
    {
        internal readonly Dictionary<(int vendorId, int productId), Func<UsbDevice, IUsbSerialDriver>> Sterowniki = new();
    }

    public class UsbSerialProber
    {
        private readonly ProbeTable tablica;

        public UsbSerialProber(ProbeTable probeTable) { tablica = probeTable; }

        // The stand-in has no serial chip drivers of its own; a simulated device brings its driver into the table.
        public static ProbeTable DefaultProbeTable => new ProbeTable();

        public IList<IUsbSerialDriver> FindAllDrivers(UsbManager usbManager) =>
            usbManager.DeviceList.Values
                .Select(d => tablica.Sterowniki.TryGetValue((d.VendorId, d.ProductId), out var nowy) ? nowy(d) : null)
                .Where(s => s != null).ToList();
    }
}
