using System.Net.Sockets;
using System.Text;

namespace SelteNex.Printer
{
    /// <summary>
    /// Drukarka sieciowa pod adresem "adres:port" z Biezace.PrinterName.
    /// </summary>
    public static class WifiPrinter
    {
        /// <summary>
        /// Wysyła tekst po TCP, każdy znak jako jeden bajt. Pusty wynik to sukces, inaczej treść
        /// błędu.
        /// </summary>
        public static string Print(string message)
        {
            try
            {
                string[] Adres = Biezace.PrinterName.Split(':');
                using TcpClient Klient = new TcpClient(Adres[0], int.Parse(Adres[1]));
                Klient.GetStream().Write(Encoding.Latin1.GetBytes(message));
                return string.Empty;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
    }
}
