// Stand-in for the point of sale's database: makes a PostgreSQL database from schema.sql.
using Npgsql;

namespace SqlServerStandIn;

public static class Schemat
{
    public static string Tekst { get; } = new StreamReader(
        typeof(Schemat).Assembly.GetManifestResourceStream("schema.sql")!).ReadToEnd();

    /// <summary>Identifiers as schema.sql writes them, to give result columns their case back.</summary>
    internal static Dictionary<string, string> Nazwy { get; } = Tlumacz.Tokeny(Tekst)
        .Where(k => k.Rodzaj == RodzajTokenu.Slowo)
        .GroupBy(k => k.Tekst, StringComparer.OrdinalIgnoreCase)
        .ToDictionary(g => g.Key, g => g.First().Tekst, StringComparer.OrdinalIgnoreCase);

    /// <summary>Creates database <paramref name="baza"/> from schema.sql on the server of
    /// <paramref name="adminConnectionString"/>, replacing one of that name (or keeping it when
    /// <paramref name="tylkoGdyBrak"/>).</summary>
    public static void UtworzBaze(string adminConnectionString, string baza, bool tylkoGdyBrak = false)
    {
        var b = new NpgsqlConnectionStringBuilder(adminConnectionString) { Pooling = false };
        var nazwa = "\"" + baza.Replace("\"", "\"\"") + "\"";
        using (var admin = new NpgsqlConnection(b.ConnectionString))
        {
            admin.Open();
            using var jest = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = $1", admin) { Parameters = { new() { Value = baza } } };
            bool istnieje = jest.ExecuteScalar() != null;
            if (istnieje && tylkoGdyBrak) return;
            foreach (var sql in new[] { istnieje ? $"DROP DATABASE {nazwa} WITH (FORCE)" : null, $"CREATE DATABASE {nazwa}",
                         $"ALTER DATABASE {nazwa} SET search_path = dbo, public" })
                if (sql != null) new NpgsqlCommand(sql, admin).ExecuteNonQuery();
        }
        b.Database = baza;
        using var c = new NpgsqlConnection(b.ConnectionString);
        c.Open();
        new NpgsqlCommand(Tekst, c).ExecuteNonQuery();
    }
}
