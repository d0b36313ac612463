// Stand-in for Android.Bluetooth (Mono.Android): the adapter, its paired devices and RFCOMM sockets. The one paired
// device is a printer set up by KDS_DRUKARKA_BT="<name>=<file path>": what a socket to it receives is appended to
// that file. No paired device when the setting is not set.
namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public ICollection<BluetoothDevice> BondedDevices
        {
            get
            {
                string[] Drukarka = (System.Environment.GetEnvironmentVariable("KDS_DRUKARKA_BT") ?? string.Empty).Split('=', 2);
                return Drukarka.Length == 2 ? new[] { new BluetoothDevice(Drukarka[0], Drukarka[1]) } : Array.Empty<BluetoothDevice>();
            }
        }
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        private readonly string plik;
        internal BluetoothDevice(string name, string plik) { Name = name; this.plik = plik; }
        public string Name { get; }
        public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid) => new BluetoothSocket(plik);
    }

    public sealed class BluetoothSocket : Java.Lang.Object
    {
        private readonly string plik;
        internal BluetoothSocket(string plik) { this.plik = plik; }
        public Stream OutputStream { get; private set; }

        public void Connect() => OutputStream = new FileStream(plik, FileMode.Append, FileAccess.Write);

        public void Close() => OutputStream?.Dispose();
        protected override void Dispose(bool disposing) => Close();
    }
}
