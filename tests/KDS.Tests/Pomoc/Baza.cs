/*
 * Creates a PostgreSQL database per instance, starts a TdsServer over it with the fixed login, and
 * runs SQL on it directly through Npgsql. Dispose stops the server before dropping the database.
 */
using Npgsql;
using SqlServerStandIn;

namespace KDS.Tests.Pomoc;

// A fresh database of the point of sale (stubs/SqlServer/schema.sql) served over TDS by the SQL Server
// stand-in in this process; rows go in through Npgsql ($1, $2 ... parameters). Needs PostgreSQL from .ci/setup.
public sealed class Baza : IDisposable
{
    public const string Pg = "Host=127.0.0.1;Port=5433;Username=postgres";
    public const string Login = "sa", Haslo = "haslo";

    /// <summary>
    /// "kds_" plus the first ten hex digits of a new GUID, e.g. kds_3f2a9c01bd.
    /// </summary>
    public string Nazwa { get; } = "kds_" + Guid.NewGuid().ToString("N")[..10];
    public TdsServer Serwer { get; }
    public string Adres => "127.0.0.1," + Serwer.Port;

    public Baza()
    {
        Schemat.UtworzBaze(Pg, Nazwa);
        Serwer = TdsServer.Start(0, Pg, Login, Haslo);
    }

    public int Wykonaj(string sql, params object[] parametry) => Polecenie(sql, parametry, p => p.ExecuteNonQuery());

    public object Wartosc(string sql, params object[] parametry) => Polecenie(sql, parametry, p => p.ExecuteScalar());

    private T Polecenie<T>(string sql, object[] parametry, Func<NpgsqlCommand, T> wykonaj)
    {
        using var polaczenie = new NpgsqlConnection(Pg + ";Pooling=false;Database=" + Nazwa);
        polaczenie.Open();
        using var polecenie = new NpgsqlCommand(sql, polaczenie);
        // Parameters are added unnamed, in order, so they bind to $1, $2 by position.
        foreach (var p in parametry) polecenie.Parameters.Add(new NpgsqlParameter { Value = p });
        return wykonaj(polecenie);
    }

    public void Dispose()
    {
        Serwer.Dispose();
        // No Database in this string, so the connection is not to the database being dropped;
        // FORCE ends its remaining sessions.
        using var polaczenie = new NpgsqlConnection(Pg + ";Pooling=false");
        polaczenie.Open();
        new NpgsqlCommand($"DROP DATABASE \"{Nazwa}\" WITH (FORCE)", polaczenie).ExecuteNonQuery();
    }
}
