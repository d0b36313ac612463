// Stand-in for the library part of Hoho.Android.UsbSerial (usb-serial-for-android binding): drivers found by vendor and product id, a port passing bytes through the device connection.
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

    // The one port of a USB-serial chip.
    internal class PortSzeregowy : UsbSerialPort
    {
        private UsbDeviceConnection polaczenie;

        private UsbDeviceConnection Polaczenie => polaczenie ?? throw new IOException("Port not open");

        public override void Open(UsbDeviceConnection connection) => polaczenie = connection;

        public override void SetParameters(int baudRate, int dataBits, StopBits stopBits, Parity parity) =>
            Polaczenie.UstawLinie($"{baudRate} {dataBits}{parity.ToString()[0]}{(int)stopBits}");

        /// <summary>
        /// timeoutMillis is ignored here, while the library uses it to bound the USB transfer.
        /// </summary>
        public override int Write(byte[] src, int timeoutMillis) => Polaczenie.Wyslij(src);
        public override int Read(byte[] dest, int timeoutMillis) => Polaczenie.Odbierz(dest, timeoutMillis);

        public override bool PurgeHwBuffers(bool flushRX, bool flushTX)
        {
            if (flushRX) Polaczenie.Wyczysc();
            return true;
        }

        /// <summary>
        /// Only forgets the connection, while the library's Close also closes the
        /// UsbDeviceConnection.
        /// </summary>
        public override void Close() => polaczenie = null;
    }

    internal class SterownikSzeregowy : IUsbSerialDriver
    {
        public SterownikSzeregowy(UsbDevice device) { Device = device; }
        public UsbDevice Device { get; }
        public IList<UsbSerialPort> Ports { get; } = new List<UsbSerialPort> { new PortSzeregowy() };
    }

    public class ProbeTable
    {
        internal readonly HashSet<(int vendorId, int productId)> Produkty = new();
    }

    public class UsbSerialProber
    {
        private readonly ProbeTable tablica;

        public UsbSerialProber(ProbeTable probeTable) { tablica = probeTable; }

        // FTDI FT232R, Prolific PL2303, STM32 virtual COM port.
        public static ProbeTable DefaultProbeTable { get; } = new() { Produkty = { (0x0403, 0x6001), (0x067B, 0x2303), (0x0483, 0x5740) } };

        public IList<IUsbSerialDriver> FindAllDrivers(UsbManager usbManager) =>
            usbManager.DeviceList.Values.Where(d => tablica.Produkty.Contains((d.VendorId, d.ProductId)))
                .Select(d => (IUsbSerialDriver)new SterownikSzeregowy(d)).ToList();
    }
}
