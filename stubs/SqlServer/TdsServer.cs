// Stand-in for the point of sale's SQL Server: listens for TDS on 127.0.0.1 and serves each connection
// from its own PostgreSQL session. Tests start it in-process:
//   using var srv = TdsServer.Start(0, "Host=127.0.0.1;Port=5433;Username=postgres", "sa", "haslo");
//   ... "Server=127.0.0.1," + srv.Port + ";Database=<a database made by Schemat.UtworzBaze>;User Id=sa;Password=haslo;..."
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace SqlServerStandIn;

public sealed class TdsServer : IDisposable
{
    readonly TcpListener nasluch;
    readonly CancellationTokenSource stop = new();
    readonly ConcurrentDictionary<TcpClient, byte> klienci = new();

    internal string Pg { get; }
    internal string Login { get; }
    internal string Haslo { get; }
    internal X509Certificate2 Certyfikat { get; } = NowyCertyfikat();

    /// <summary>The TCP port it listens on (the one given, or a free one for 0).</summary>
    public int Port { get; }

    TdsServer(int port, string pgConnectionString, string login, string haslo)
    {
        Pg = pgConnectionString;
        Login = login;
        Haslo = haslo;
        nasluch = new TcpListener(IPAddress.Loopback, port);
        nasluch.Start();
        Port = ((IPEndPoint)nasluch.LocalEndpoint).Port;
    }

    /// <summary>Starts listening on 127.0.0.1:<paramref name="port"/> (0 = any free port). The login's
    /// database names a PostgreSQL database on the server of <paramref name="pgConnectionString"/>.</summary>
    public static TdsServer Start(int port, string pgConnectionString, string login, string password)
    {
        var s = new TdsServer(port, pgConnectionString, login, password);
        _ = s.Akceptuj();
        return s;
    }

    async Task Akceptuj()
    {
        while (!stop.IsCancellationRequested)
        {
            TcpClient k;
            try { k = await nasluch.AcceptTcpClientAsync(stop.Token); }
            catch (Exception) { return; }
            k.NoDelay = true;
            klienci[k] = 0;
            _ = Task.Run(async () =>
            {
                using (k) await new TdsPolaczenie(this, k.GetStream()).Obsluz();
                klienci.TryRemove(k, out _);
            });
        }
    }

    static X509Certificate2 NowyCertyfikat()
    {
        using var rsa = RSA.Create(2048);
        var req = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using var c = req.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
        return X509CertificateLoader.LoadPkcs12(c.Export(X509ContentType.Pfx), null);
    }

    /// <summary>Stops listening and closes every open connection (and so its PostgreSQL session).</summary>
    public void Dispose()
    {
        stop.Cancel();
        nasluch.Stop();
        foreach (var k in klienci.Keys) k.Close();
    }
}
