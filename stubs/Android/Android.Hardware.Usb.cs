// Stand-in for Android.Hardware.Usb (Mono.Android): the USB host API; a CAS scale is attached when KDS_WAGA gives its weight.
using System.Collections.Concurrent;
using System.Globalization;

namespace Android.Hardware.Usb
{
    public class UsbDevice : Java.Lang.Object
    {
        internal UsbDevice(string deviceName, int deviceId, int vendorId, int productId)
        {
            DeviceName = deviceName; DeviceId = deviceId; VendorId = vendorId; ProductId = productId;
        }

        public virtual string DeviceName { get; }
        public virtual int DeviceId { get; }
        public virtual int VendorId { get; }
        public virtual int ProductId { get; }

        // The serial line the device speaks, and what it sends back for a byte it receives on it.
        internal virtual string Linia => null;
        internal virtual byte[] Odpowiedz(byte odebrany) => Array.Empty<byte>();
    }

    // A CAS scale (9600 8N1) behind an FTDI USB-serial chip: ENQ gets ACK, DC1 gets the weight frame
    // SOH STX 'S' sign weight "kg" BCC ETX EOT, the weight as "00.000" and BCC the XOR from 'S' to "kg".
    internal class WagaCAS : UsbDevice
    {
        internal readonly string Waga;

        internal WagaCAS(string waga) : base("/dev/bus/usb/001/002", 1002, 0x0403, 0x6001) { Waga = waga; }

        internal override string Linia => "9600 8N1";

        internal override byte[] Odpowiedz(byte odebrany)
        {
            if (odebrany == 0x05) return new byte[] { 0x06 };
            if (odebrany != 0x11) return Array.Empty<byte>();
            var waga = decimal.Parse(Waga, CultureInfo.InvariantCulture);
            var dane = System.Text.Encoding.ASCII.GetBytes("S" + (waga < 0 ? "-" : " ") + Math.Abs(waga).ToString("00.000", CultureInfo.InvariantCulture) + "kg");
            return new byte[] { 0x01, 0x02 }.Concat(dane).Append(dane.Aggregate((byte)0, (x, b) => (byte)(x ^ b))).Concat(new byte[] { 0x03, 0x04 }).ToArray();
        }
    }

    public class UsbDeviceConnection : Java.Lang.Object
    {
        internal readonly UsbDevice Urzadzenie;
        private readonly BlockingCollection<byte> odebrane = new();
        private string linia;

        internal UsbDeviceConnection(UsbDevice urzadzenie) { Urzadzenie = urzadzenie; }
        public override string ToString() => "UsbDeviceConnection " + Urzadzenie.DeviceName;

        internal void UstawLinie(string ustawienia) => linia = ustawienia;

        // Bytes sent on a line set otherwise than the device's are lost.
        internal int Wyslij(byte[] dane)
        {
            if (linia == Urzadzenie.Linia)
                foreach (var b in dane.SelectMany(Urzadzenie.Odpowiedz)) odebrane.Add(b);
            return dane.Length;
        }

        // Waits up to the timeout for the first byte, then takes what has come.
        internal int Odbierz(byte[] cel, int timeout)
        {
            int ile = 0;
            while (ile < cel.Length && odebrane.TryTake(out cel[ile], ile == 0 ? timeout : 0)) ile++;
            return ile;
        }

        internal void Wyczysc() { while (odebrane.TryTake(out _)) { } }
    }

    public class UsbManager : Java.Lang.Object
    {
        private readonly HashSet<UsbDevice> dozwolone = new();
        private WagaCAS waga;

        internal UsbManager() { }

        public virtual IDictionary<string, UsbDevice> DeviceList
        {
            get
            {
                var ustawienie = System.Environment.GetEnvironmentVariable("KDS_WAGA");
                if (string.IsNullOrEmpty(ustawienie)) return new Dictionary<string, UsbDevice>();
                if (waga?.Waga != ustawienie) waga = new WagaCAS(ustawienie);
                return new Dictionary<string, UsbDevice> { [waga.DeviceName] = waga };
            }
        }

        public virtual bool HasPermission(UsbDevice device) => dozwolone.Contains(device);

        // The user grants the permission asked for.
        public virtual void RequestPermission(UsbDevice device, Android.App.PendingIntent pi) => dozwolone.Add(device);

        public virtual UsbDeviceConnection OpenDevice(UsbDevice device) => HasPermission(device) ? new UsbDeviceConnection(device) : null;
    }
}
