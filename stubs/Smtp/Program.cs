// Stand-in for the mail provider's SMTP server, as a console program: serves SMTP on 127.0.0.1 until
// stopped. Settings, each an argument or else an environment variable:
//   --nazwa KDS_SMTP_NAZWA  the server name the app connects to, the certificate's name (default smtp.gmail.com)
//   --port  KDS_SMTP_PORT   TCP port on 127.0.0.1 (default 587)
//   --poczta KDS_SMTP_POCZTA folder that keeps each message received, one .eml file each (default ./poczta)
//   --cert  KDS_SMTP_CERT   folder the certificate made at start is written to as <nazwa>.pem; the run
//                           trusts it through SSL_CERT_DIR (default /tmp/kds-smtp-cert)
namespace SmtpStandIn;

static class Program
{
    static int Main(string[] args)
    {
        string Ustawienie(string nazwa, string zmienna, string domyslna)
        {
            int k = Array.IndexOf(args, "--" + nazwa);
            var v = k >= 0 && k + 1 < args.Length ? args[k + 1] : Environment.GetEnvironmentVariable(zmienna);
            return string.IsNullOrEmpty(v) ? domyslna : v;
        }
        try
        {
            string nazwa = Ustawienie("nazwa", "KDS_SMTP_NAZWA", "smtp.gmail.com");
            var serwer = new SerwerSmtp(nazwa, int.Parse(Ustawienie("port", "KDS_SMTP_PORT", "587")),
                Ustawienie("poczta", "KDS_SMTP_POCZTA", "poczta"), Ustawienie("cert", "KDS_SMTP_CERT", SerwerSmtp.DomyslnyKatalogCertyfikatu));
            Console.WriteLine($"SMTP stand-in for {nazwa} on 127.0.0.1:{serwer.Port}: messages in {serwer.Poczta}, certificate in {serwer.PlikCertyfikatu}.");
            Thread.Sleep(Timeout.Infinite); // until Ctrl+C or kill
            return 0;
        }
        catch (Exception e) when (e is FormatException or System.Net.Sockets.SocketException)
        {
            Console.Error.WriteLine(e.Message);
            return 2;
        }
    }
}
