using Android.Bluetooth;
using System.Text;

namespace SelteNex.Printer
{
    /// <summary>
    /// Drukarka bluetooth: sparowane urządzenia adaptera i wydruk na tym, którego nazwa to
    /// Biezace.PrinterName.
    /// </summary>
    public class BluetoothPrinter
    {
        // Serial Port Profile: usługa RFCOMM drukarek bluetooth.
        static readonly Java.Util.UUID SPP = Java.Util.UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

        public IEnumerable<BluetoothDevice> GetConnectedDevices()
        {
            return BluetoothAdapter.DefaultAdapter?.BondedDevices ?? Enumerable.Empty<BluetoothDevice>();
        }

        /// <summary>
        /// Każdy znak tekstu idzie jako jeden bajt (kody fontów i stopki są poniżej 256). Rzuca
        /// wyjątek, gdy nie ma sparowanej drukarki o tej nazwie albo połączenie się nie uda.
        /// </summary>
        public void PrintOnBluetoothPrinter(string message)
        {
            BluetoothDevice Drukarka = GetConnectedDevices().First(X => X.Name == Biezace.PrinterName);
            using BluetoothSocket Gniazdo = Drukarka.CreateRfcommSocketToServiceRecord(SPP);
            Gniazdo.Connect();
            byte[] Dane = Encoding.Latin1.GetBytes(message);
            Gniazdo.OutputStream.Write(Dane, 0, Dane.Length);
            Gniazdo.OutputStream.Flush();
        }
    }
}
