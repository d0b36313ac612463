// Stand-in for Android.Bluetooth (Mono.Android): a paired device's name.
namespace Android.Bluetooth
{
    public sealed class BluetoothDevice : Java.Lang.Object
    {
        internal BluetoothDevice(string name) { Name = name; }
        public string Name { get; }
    }
}
