// Stand-in for the point of sale's SQL Server, as a console program: makes the database from schema.sql if
// it is missing, then serves TDS on 127.0.0.1 until stopped. Settings, each an argument or else an
// environment variable:
//   --port  KDS_SQL_PORT   TCP port on 127.0.0.1 (default 1433)
//   --login KDS_SQL_LOGIN  SQL login the app connects with (default sa)
//   --haslo KDS_SQL_HASLO  its password (required)
//   --pg    KDS_SQL_PG     Npgsql connection string of the PostgreSQL server
//                          (default Host=127.0.0.1;Port=5433;Username=postgres)
//   --baza  KDS_SQL_BAZA   database made from schema.sql when missing (default KDS); the app names it
//                          in its Database= setting (BazaDanych)
namespace SqlServerStandIn;

static class Program
{
    static int Main(string[] args)
    {
        string Ustawienie(string nazwa, string zmienna, string? domyslna)
        {
            int k = Array.IndexOf(args, "--" + nazwa);
            var v = k >= 0 && k + 1 < args.Length ? args[k + 1] : Environment.GetEnvironmentVariable(zmienna);
            return string.IsNullOrEmpty(v) ? domyslna ?? throw new ArgumentException($"--{nazwa} or {zmienna} is required.") : v;
        }
        try
        {
            int port = int.Parse(Ustawienie("port", "KDS_SQL_PORT", "1433"));
            string login = Ustawienie("login", "KDS_SQL_LOGIN", "sa"), haslo = Ustawienie("haslo", "KDS_SQL_HASLO", null);
            string pg = Ustawienie("pg", "KDS_SQL_PG", "Host=127.0.0.1;Port=5433;Username=postgres"), baza = Ustawienie("baza", "KDS_SQL_BAZA", "KDS");
            Schemat.UtworzBaze(pg, baza, tylkoGdyBrak: true);
            using var serwer = TdsServer.Start(port, pg, login, haslo);
            Console.WriteLine($"SQL Server stand-in on 127.0.0.1,{serwer.Port}: database {baza}, login {login}.");
            var koniec = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; koniec.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (_, _) => koniec.Set();
            koniec.Wait();
            return 0;
        }
        catch (Exception e) when (e is ArgumentException or FormatException)
        {
            Console.Error.WriteLine(e.Message);
            return 2;
        }
    }
}
