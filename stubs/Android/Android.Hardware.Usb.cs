// Stand-in for Android.Hardware.Usb (Mono.Android): the USB host API; no device is attached unless the stand-in adds one.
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
    }

    public class UsbDeviceConnection : Java.Lang.Object
    {
        internal readonly UsbDevice Urzadzenie;
        internal UsbDeviceConnection(UsbDevice urzadzenie) { Urzadzenie = urzadzenie; }
        public override string ToString() => "UsbDeviceConnection " + Urzadzenie.DeviceName;
    }

    public class UsbManager : Java.Lang.Object
    {
        internal readonly List<UsbDevice> Podlaczone = new();
        private readonly HashSet<UsbDevice> dozwolone = new();

        internal UsbManager() { }

        public virtual IDictionary<string, UsbDevice> DeviceList => Podlaczone.ToDictionary(d => d.DeviceName);
        public virtual bool HasPermission(UsbDevice device) => dozwolone.Contains(device);

        // The user grants the permission asked for.
        public virtual void RequestPermission(UsbDevice device, Android.App.PendingIntent pi) => dozwolone.Add(device);

        public virtual UsbDeviceConnection OpenDevice(UsbDevice device) => HasPermission(device) ? new UsbDeviceConnection(device) : null;
    }
}
