// Stand-in for the mail provider's SMTP server (submission with STARTTLS and a login): EHLO, STARTTLS,
// AUTH LOGIN/PLAIN (any account: it stands in for the provider, it checks nothing), MAIL, RCPT, DATA,
// RSET, NOOP, QUIT; each message is kept as it came in, one .eml file in the mail folder. Tests start it
// in-process: using var smtp = new SerwerSmtp("smtp.gmail.com", 587, folder, certificateFolder);
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace SmtpStandIn;

public sealed class SerwerSmtp : IDisposable
{
    public const string DomyslnyKatalogCertyfikatu = "/tmp/kds-smtp-cert";

    readonly TcpListener nasluch;
    readonly string nazwa;
    readonly X509Certificate2 certyfikat;
    int licznik;

    /// <summary>The TCP port it listens on (the one given, or a free one for 0).</summary>
    public int Port { get; }
    /// <summary>The folder that keeps the messages.</summary>
    public string Poczta { get; }
    /// <summary>The certificate made at start, as PEM: the file the run trusts.</summary>
    public string PlikCertyfikatu { get; }

    /// <summary>Makes a certificate for <paramref name="nazwa"/>, writes it to the certificate folder and
    /// serves SMTP on 127.0.0.1:<paramref name="port"/> until disposed.</summary>
    public SerwerSmtp(string nazwa, int port, string poczta, string katalogCertyfikatu)
    {
        this.nazwa = nazwa;
        Poczta = Directory.CreateDirectory(poczta).FullName;
        certyfikat = NowyCertyfikat(nazwa);
        PlikCertyfikatu = Path.Combine(Directory.CreateDirectory(katalogCertyfikatu).FullName, nazwa + ".pem");
        Zapisz(PlikCertyfikatu, certyfikat.ExportCertificatePem());
        nasluch = new TcpListener(IPAddress.Loopback, port);
        nasluch.Start();
        Port = ((IPEndPoint)nasluch.LocalEndpoint).Port;
        _ = Akceptuj();
    }

    async Task Akceptuj()
    {
        // Ends when Dispose stops the listener.
        try { while (true) _ = Obsluz(await nasluch.AcceptTcpClientAsync()); }
        catch (Exception e) when (e is SocketException or ObjectDisposedException) { }
    }

    async Task Obsluz(TcpClient klient)
    {
        using (klient)
            try { await Sesja(klient.GetStream()); }
            catch (Exception e) when (e is IOException or AuthenticationException or SocketException) { }
    }

    async Task Sesja(Stream strumien)
    {
        var (we, wy) = Czytnik(strumien);
        bool tls = false, zalogowany = false, nadawca = false;
        int odbiorcy = 0;
        await wy.WriteLineAsync($"220 {nazwa} ESMTP ready");
        while (await we.ReadLineAsync() is string linia)
        {
            string polecenie = linia.Split(' ')[0].ToUpperInvariant(), reszta = linia.Length > polecenie.Length ? linia[(polecenie.Length + 1)..] : "";
            switch (polecenie)
            {
                case "EHLO":
                    await wy.WriteLineAsync($"250-{nazwa}\r\n" + (tls ? "250 AUTH LOGIN PLAIN" : "250 STARTTLS"));
                    break;
                case "HELO":
                case "NOOP":
                    await wy.WriteLineAsync("250 OK");
                    break;
                case "STARTTLS" when !tls:
                    await wy.WriteLineAsync("220 2.0.0 Ready to start TLS");
                    var ssl = new SslStream(strumien);
                    await ssl.AuthenticateAsServerAsync(certyfikat);
                    (we, wy) = Czytnik(strumien = ssl);
                    tls = true;
                    break;
                case "AUTH" when !tls:
                    await wy.WriteLineAsync("530 5.7.0 Must issue a STARTTLS command first");
                    break;
                case "AUTH":
                    var czesci = reszta.Split(' ', 2);
                    string mechanizm = czesci[0].ToUpperInvariant();
                    if (mechanizm is not ("LOGIN" or "PLAIN"))
                    {
                        await wy.WriteLineAsync("504 5.5.4 Unrecognized authentication type");
                        break;
                    }
                    // LOGIN asks for the user (unless it came with the command) and the password, PLAIN
                    // for both at once (unless they came with it); "*" cancels.
                    var pytania = new List<string>();
                    if (czesci.Length == 1) pytania.Add(mechanizm == "LOGIN" ? "334 VXNlcm5hbWU6" : "334 ");
                    if (mechanizm == "LOGIN") pytania.Add("334 UGFzc3dvcmQ6");
                    zalogowany = true;
                    foreach (var p in pytania)
                    {
                        await wy.WriteLineAsync(p);
                        if (await we.ReadLineAsync() is null or "*") { zalogowany = false; break; }
                    }
                    await wy.WriteLineAsync(zalogowany ? "235 2.7.0 Accepted" : "501 5.7.0 Authentication cancelled");
                    break;
                case "MAIL" when !zalogowany:
                    await wy.WriteLineAsync("530 5.7.0 Authentication Required");
                    break;
                case "MAIL":
                    (nadawca, odbiorcy) = (true, 0);
                    await wy.WriteLineAsync("250 2.1.0 OK");
                    break;
                case "RCPT" when !nadawca:
                    await wy.WriteLineAsync("503 5.5.1 MAIL first");
                    break;
                case "RCPT":
                    odbiorcy++;
                    await wy.WriteLineAsync("250 2.1.5 OK");
                    break;
                case "DATA" when odbiorcy == 0:
                    await wy.WriteLineAsync("503 5.5.1 RCPT first");
                    break;
                case "DATA":
                    await wy.WriteLineAsync("354 Go ahead");
                    var tresc = new StringBuilder();
                    while (await we.ReadLineAsync() is string l && l != ".")
                        tresc.Append(l.StartsWith('.') ? l[1..] : l).Append("\r\n");
                    string plik = Path.Combine(Poczta, $"{DateTime.Now:yyyyMMdd-HHmmss}-{Interlocked.Increment(ref licznik)}.eml");
                    Zapisz(plik, tresc.ToString());
                    (nadawca, odbiorcy) = (false, 0);
                    await wy.WriteLineAsync("250 2.0.0 OK " + Path.GetFileName(plik));
                    break;
                case "RSET":
                    (nadawca, odbiorcy) = (false, 0);
                    await wy.WriteLineAsync("250 2.0.0 OK");
                    break;
                case "QUIT":
                    await wy.WriteLineAsync("221 2.0.0 closing connection");
                    return;
                default:
                    await wy.WriteLineAsync("502 5.5.1 Unrecognized command");
                    break;
            }
        }
    }

    // Written beside and then renamed, so a reader never sees half a file, and the folder's time changes
    // (.NET rereads its trusted roots when it does). Latin-1 keeps every byte as it came.
    static void Zapisz(string plik, string tresc)
    {
        File.WriteAllText(plik + ".tmp", tresc, Encoding.Latin1);
        File.Move(plik + ".tmp", plik, true);
    }

    // Latin-1 keeps every byte of the message as it came.
    static (StreamReader, StreamWriter) Czytnik(Stream s) =>
        (new StreamReader(s, Encoding.Latin1, false), new StreamWriter(s, Encoding.Latin1) { NewLine = "\r\n", AutoFlush = true });

    static X509Certificate2 NowyCertyfikat(string nazwa)
    {
        using var rsa = RSA.Create(2048);
        var req = new CertificateRequest("CN=" + nazwa, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var san = new SubjectAlternativeNameBuilder();
        san.AddDnsName(nazwa);
        req.CertificateExtensions.Add(san.Build());
        using var c = req.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(30));
        return X509CertificateLoader.LoadPkcs12(c.Export(X509ContentType.Pfx), null);
    }

    /// <summary>Stops listening.</summary>
    public void Dispose() => nasluch.Stop();
}
