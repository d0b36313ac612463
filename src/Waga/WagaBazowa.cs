/*
 * Talks to a USB serial scale. FindDevice asks Android for USB permission, picks the first driver
 * whose device has one of three accepted vendor IDs, and opens it; it returns either the driver
 * and connection or an error text in a DeviceConnectionStruct. ReadScale is the per-model reading
 * step: the base returns zero, and WagaCOM_CAS overrides it to open the first serial port, poll
 * the scale with a one-byte request and parse the weight from the reply. Results and diagnostics
 * travel back in DataFromScaleStruct, whose InfoMessage and ErrorMessage collect
 * newline-terminated lines.
 */
using Android.Content;
using Android.Hardware.Usb;
using Android.Text.Method;
using Hoho.Android.UsbSerial.Driver;
using SelteNex.Pomocnicze;

namespace SelteNex.Waga
{
    /// <summary>
    /// Outcome of one read: Result holds the weight and stays zero when no valid frame arrived. The
    /// two message strings are appended to by the readers, not replaced.
    /// </summary>
    public struct DataFromScaleStruct
    {
        public DataFromScaleStruct(string p_InfoMessage, string p_ErrorMessage, decimal p_Result)
        {
            InfoMessage = p_InfoMessage; ErrorMessage = p_ErrorMessage; Result = p_Result;
        }
        public string InfoMessage { get; set; }
        public string ErrorMessage { get; set; }
        public decimal Result { get; set; }
    }

    /// <summary>
    /// On failure both Driver and Connection are null and ErrorMessage holds the reason; on success
    /// ErrorMessage is empty. Callers therefore test the two references rather than the text.
    /// </summary>
    public struct DeviceConnectionStruct
    {
        public DeviceConnectionStruct(IUsbSerialDriver p_Driver, UsbDeviceConnection p_Connection, string p_ErrorMessage)
        {
            Driver = p_Driver; Connection = p_Connection; ErrorMessage = p_ErrorMessage;
        }

        public IUsbSerialDriver Driver { get; }
        public UsbDeviceConnection Connection { get; }
        public string ErrorMessage { get; set; }

        public override string ToString() => "Driver: " + Driver.ToString() + " Connection: " + Connection.ToString() + " ErrorMessage: " + ErrorMessage;
    }
    public class WagaBazowa
    {
        /// <summary>
        /// Millisecond values used by the readers as write timeouts and pauses. They are public
        /// static and mutable, so a change affects every reader.
        /// </summary>
        public static int Timeout5000 = 5000;
        public static int Timeout400 = 400;
        public static int Timeout25 = 25;
        /// <summary>
        /// Decimal separator that commas in a weight text are rewritten to before parsing.
        /// </summary>
        public static string Kropka = ".";

        /// <summary>
        /// Android permission requests are asynchronous, so the first call on a new device usually
        /// cannot open it yet and ends with the no-permission error. A later call, after access is
        /// granted, succeeds. Each call requests permission again for every device that still lacks
        /// it.
        /// </summary>
        public DeviceConnectionStruct FindDevice()
        {
            string ComunicatError = string.Empty;
            var manager = (UsbManager)Pomocnicza.MainActivity.GetSystemService(Context.UsbService);
            var probe = new WagaSerialProber(UsbSerialProber.DefaultProbeTable);
            // The broadcast action name is built from the package name. The PendingIntent is only
            // handed to RequestPermission; nothing here listens for the reply.
            var str = Pomocnicza.MainActivity.ApplicationInfo.PackageName + ".USB_PERMISSION";
            var pendingIntent = Android.App.PendingIntent.GetBroadcast(Pomocnicza.MainActivity, 0, new Intent(str), Android.App.PendingIntentFlags.Immutable);
            foreach (KeyValuePair<string, UsbDevice> entry in manager.DeviceList)
            {
                if (!manager.HasPermission(entry.Value))
                {
                    manager.RequestPermission(entry.Value, pendingIntent);
                }
            }

            // Probing wraps the library's default table in WagaSerialProber; only devices claimed
            // by some driver appear in this list.
            var drivers = probe.FindAllDrivers(manager).ToList();

            // Sprawdzenie ze jest jakkolwiek lista
            if (drivers.Count == 0)
            {
                // Logs each attached device's name and vendor ID before failing, so the log shows
                // what was plugged in even when no driver was found.
                foreach (KeyValuePair<string, UsbDevice> entry in manager.DeviceList)
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Czas = DateTime.Now, Kontent = entry.Value.DeviceName + " " + entry.Value.VendorId.ToString(), Typ = EnumTypLog.Information }, null, "DeviceConnectionStruct FindDevice");
                }

                ComunicatError = "Driver's list is empty.";
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Czas = DateTime.Now, Kontent = ComunicatError, Typ = EnumTypLog.Exception }, null, "DeviceConnectionStruct FindDevice");
                return new DeviceConnectionStruct(null, null, ComunicatError);
            }

            // Znalezienie pierwszego obsługiwanego sterownika

            var driver = drivers.Where(X => X.Device.VendorId == 0x403 || X.Device.VendorId == 0x67B || X.Device.VendorId == 0x483).FirstOrDefault();

            // Sprawdzenie czy udało się odczytać sterownioki
            if (driver == null)
            {
                // Same device dump as above, here for the case where drivers exist but none has an
                // accepted vendor ID.
                foreach (KeyValuePair<string, UsbDevice> entry in manager.DeviceList)
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Czas = DateTime.Now, Kontent = entry.Value.DeviceName + " " + entry.Value.VendorId.ToString(), Typ = EnumTypLog.Information }, null, "DeviceConnectionStruct FindDevice");
                }

                ComunicatError = "Driver not found.";
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Czas = DateTime.Now, Kontent = ComunicatError, Typ = EnumTypLog.Exception }, null, "DeviceConnectionStruct FindDevice");
                return new DeviceConnectionStruct(null, null, ComunicatError);
            }

            // otwarcie połączenia

            var connection = manager.OpenDevice(driver.Device);

            //Obsłużenie zerowego połączenia
            if (connection == null)
            {
                // A null connection is reported separately when permission is missing, and
                // permission is requested again for this device specifically.
                if (!manager.HasPermission(driver.Device))
                {
                    manager.RequestPermission(driver.Device, pendingIntent);
                    ComunicatError = "No permission to connect with device.";
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Czas = DateTime.Now, Kontent = ComunicatError, Typ = EnumTypLog.Exception }, null, "DeviceConnectionStruct FindDevice");
                    return new DeviceConnectionStruct(null, null, ComunicatError);
                }
              
                ComunicatError = "Could not create connection with device.";
                ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Czas = DateTime.Now, Kontent = ComunicatError, Typ = EnumTypLog.Exception }, null, "DeviceConnectionStruct FindDevice");
                return new DeviceConnectionStruct(null, null, ComunicatError);
            }

            return new DeviceConnectionStruct(driver, connection, string.Empty);

        }

        /// <summary>
        /// The base reading yields zero with empty messages; subclasses replace it with a real
        /// protocol.
        /// </summary>
        public virtual DataFromScaleStruct ReadScale()
        {
            return new DataFromScaleStruct(string.Empty, string.Empty, 0);
        }

        /// <summary>
        /// Renders bytes as decimal numbers, each followed by a space; for example, {6, 83} gives
        /// "6 83 ".
        /// </summary>
        public string ByteToString(byte[] DaneDoOdczytu)
        {
            string tekst = string.Empty;
            for (int i = 0; i < DaneDoOdczytu.Length; i++)
            {
                tekst += DaneDoOdczytu[i].ToString() + " ";
            }
            return tekst;

        }

        /// <summary>
        /// Lists accessible USB devices one per line, as name, device ID and vendor ID separated by
        /// tabs. Devices without permission get a request and are left out, so the text can be
        /// empty even when devices exist. No devices at all gives a fixed message instead.
        /// </summary>
        public static string GetDetails()
        {
            var manager = (UsbManager)Pomocnicza.MainActivity.GetSystemService(Context.UsbService);
            ICollection<UsbDevice> devices = manager.DeviceList.Values;
            if (devices.Count > 0)
            {
                string deviceDetails = string.Empty;
                var str = Pomocnicza.MainActivity.ApplicationInfo.PackageName + ".USB_PERMISSION";
                var pendingIntent = Android.App.PendingIntent.GetBroadcast(Pomocnicza.MainActivity, 0, new Intent(str), Android.App.PendingIntentFlags.Immutable);
                foreach (var device in devices)
                {
                    if (!manager.HasPermission(device))
                    {
                        manager.RequestPermission(device, pendingIntent);
                        continue;
                    }

                    var Name = device.DeviceName;
                    var ID = device.DeviceId;
                    var VendID = device.VendorId;

                    deviceDetails += $"{Name}\t{ID.ToString()}\t{VendID.ToString()}\n";
                }

                return deviceDetails;
            }
            else
                return "Empty device list";
        }
    }

    /// <summary>
    /// Reader for a scale that answers a one-byte poll with an ASCII frame holding the weight,
    /// optionally after a second exchange.
    /// </summary>
    public class WagaCOM_CAS : WagaBazowa
    {
        /// <summary>
        /// Kept in a field so the finally block can close it; it is set again on each read from the
        /// driver's first port.
        /// </summary>
        UsbSerialPort Port;
        
        /// <summary>
        /// Returns the weight, or -1 when 10 or fewer bytes arrived, or -2 when byte 2 is not 83 or
        /// the text does not parse. Callers accept only positive results, so both codes and a zero
        /// weight count as no reading. Example: if characters 3 to 9 are " 12,345", they are
        /// trimmed and become "12.345" before Decimal.TryParse runs with the current culture.
        /// </summary>
        private decimal OdczytWagi(byte[] Dane, int IloscBytow)
        {
            if (IloscBytow <= 10) return -1;
            if (Dane[2] == 83)
            {
                var ramka = System.Text.Encoding.ASCII.GetString(Dane, 0, IloscBytow);
                var tekstWagi = ramka.Substring(3, 7).Trim();
                var tekstDoParsowania = tekstWagi.Replace(".", WagaBazowa.Kropka).Replace(",", WagaBazowa.Kropka).Replace(" ", string.Empty);
                if (Decimal.TryParse(tekstDoParsowania, out decimal result))
                {
                    return result;
                }
                else
                    return -2;
            }
            else
                return -2;
        }

        /// <summary>
        /// Opens a fresh connection through FindDevice on every call. Any failure there is copied
        /// into ErrorMessage and nothing is read.
        /// </summary>
        public override DataFromScaleStruct ReadScale()
        {
            var connectionStruct = FindDevice();
            var result = new DataFromScaleStruct(string.Empty, string.Empty, decimal.Zero);

            if (connectionStruct.Connection == null || connectionStruct.Driver == null)
            {
                result.ErrorMessage = result.ErrorMessage + connectionStruct.ErrorMessage + "\n";
                return result;
            }

            var driver = connectionStruct.Driver;
            var connection = connectionStruct.Connection;
           
            byte[] DaneDoWyslania = new byte[1];
            DaneDoWyslania[0] = 0x05;

            byte[] Potwierdzenie;
            // Single byte built from character code 0x11; it is sent only when the first reply
            // starts with 6.
            Potwierdzenie = System.Text.Encoding.ASCII.GetBytes(System.Convert.ToString(System.Convert.ToChar(0x11)));

            byte[] DaneDoOdczytu = new byte[512];
            int ileBytewOdczytal = 0;

            try
            {
                // Allows up to 10 polls. The counter drops by one per pass, and a valid weight
                // sets it to -1 so the decrement leaves -2 and the loop ends. With no valid reply
                // the scale is polled 10 times, with 75 ms of sleeps per pass, plus 525 ms more
                // whenever the reply starts with 6.
                int howManyReadTrial = 10;
                decimal result1 = decimal.Zero;

                Port = driver.Ports.ElementAt(0);

                Port.Open(connection);

                // Fixed line settings: 9600 baud, 8 data bits, one stop bit and no parity.
                Port.SetParameters(9600, 8, StopBits.One, Parity.None);

                do
                {
                    // A fresh buffer each pass keeps bytes from an earlier reply out of this
                    // pass's frame.
                    DaneDoOdczytu = new byte[512];

                    System.Threading.Thread.Sleep(WagaBazowa.Timeout25);

                    Port.Write(DaneDoWyslania, WagaBazowa.Timeout400);

                    System.Threading.Thread.Sleep(50);

                   ileBytewOdczytal = Port.Read(DaneDoOdczytu, 600);

                    // Both hardware buffers are purged after each read so leftover bytes do not
                    // lead the next reply.
                    Port.PurgeHwBuffers(true, true);

                    if (ileBytewOdczytal > 0)
                    {
                        // A reply starting with 6 triggers the second exchange: the code sends the
                        // second byte, waits 500 ms and reads the frame into a separate buffer.
                        if (DaneDoOdczytu[0] == 6)
                        {
                            DaneDoOdczytu = new byte[512];
                            result.InfoMessage = result.InfoMessage + "RecivedDataString [6]" + "\n";
                            byte[] DaneDoOdczytuInnePolaczone = new byte[DaneDoOdczytu.Length];

                            System.Threading.Thread.Sleep(WagaBazowa.Timeout25);

                            Port.Write(Potwierdzenie, WagaBazowa.Timeout400);

                            System.Threading.Thread.Sleep(500);

                            ileBytewOdczytal = Port.Read(DaneDoOdczytuInnePolaczone, 600);

                            // The frame is copied only when more than 10 bytes came. Otherwise the
                            // buffer stays zeroed, byte 2 cannot be 83, and this pass yields
                            // nothing.
                            if (ileBytewOdczytal > 10)
                            {
                                System.Array.Copy(DaneDoOdczytuInnePolaczone, 0, DaneDoOdczytu, 0, ileBytewOdczytal);
                            }

                            Port.PurgeHwBuffers(true, true);

                            // At exactly 10 bytes this test passes, but OdczytWagi returns -1 and
                            // the positive check below rejects it.
                            if (ileBytewOdczytal >= 10 && DaneDoOdczytu[2] == 83)
                            {
                                result1 = OdczytWagi(DaneDoOdczytu, ileBytewOdczytal);

                                if (result1 > decimal.Zero)
                                {
                                    result.Result = result1; result.InfoMessage = result.InfoMessage + "Returned = " + result.Result.ToString() + "\n";
                                    howManyReadTrial = -1;
                                }
                            }
                        }
                        else
                        {
                            // Without a leading 6, the first reply itself is parsed as the weight
                            // frame.
                            result1 = OdczytWagi(DaneDoOdczytu, ileBytewOdczytal);

                            if (result1 > 0)
                            {
                                result.Result = result1; result.InfoMessage = result.InfoMessage + "Returned = " + result.Result.ToString() + "\n";
                                howManyReadTrial = -1;
                            }
                        }
                    }
                    howManyReadTrial--;
                } while (howManyReadTrial > 0);
            }
            catch (Exception EX)
            {
                // An exception from open, configure, write or read ends the polling. Its message
                // is returned, and any weight already found stays in Result.
                result.ErrorMessage = result.ErrorMessage + "Error = " + EX.Message + "\n";
            }
            finally
            {
                try
                {
                    // Errors while closing only go to the log, so they never replace the reading
                    // or an error already in the result.
                    if (Port != null) Port.Close();
                }
                catch (Exception EX)
                {
                    ObslugaPrefencjiDoZapisuKonfiguracji.Singleton.Zapisz_LOG(new LOG() { Czas = DateTime.Now, Kontent = "Error while closing port" +EX.Message, Typ = EnumTypLog.Exception }, null, "WagaCOM_CAS ReadScale");
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Carries one scale reading as the payload of a change event.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        public DataFromScaleStruct NewValue { get; }

        public ValueChangedEventArgs(DataFromScaleStruct newValue) =>
            NewValue = newValue;
    }
}
