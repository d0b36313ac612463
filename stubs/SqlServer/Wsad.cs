// Stand-in for SQL Server's batch execution: runs a T-SQL batch (DECLARE, SET, IF/ELSE, RETURN, EXEC,
// SELECT with or without variable assignment, UPDATE/INSERT/DELETE) statement by statement on the
// connection's PostgreSQL session, and calls procedures sent by RPC.
using System.Globalization;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn;

sealed class Zmienna(string typ, object? wartosc = null)
{
    public string Typ { get; } = typ.ToLowerInvariant();
    public object? Wartosc { get; set; } = wartosc;

    public NpgsqlDbType TypNpg => Typ switch
    {
        "tinyint" or "smallint" => NpgsqlDbType.Smallint,
        "int" => NpgsqlDbType.Integer,
        "bigint" => NpgsqlDbType.Bigint,
        "bit" => NpgsqlDbType.Boolean,
        "decimal" or "numeric" or "money" => NpgsqlDbType.Numeric,
        "float" or "real" => NpgsqlDbType.Double,
        "datetime" or "smalldatetime" or "datetime2" or "date" => NpgsqlDbType.Timestamp,
        "varbinary" or "binary" or "image" => NpgsqlDbType.Bytea,
        _ => NpgsqlDbType.Unknown, // strings: PostgreSQL takes the type from the context, as SQL Server converts
    };

    /// <summary>
    /// A tinyint is held as a 16-bit value with no 0 to 255 check, so assigning 300 succeeds here
    /// where SQL Server raises an arithmetic overflow.
    /// </summary>
    public void Ustaw(object? v) => Wartosc = v is null or DBNull ? null : Typ switch
    {
        "tinyint" or "smallint" => Convert.ToInt16(v),
        "int" => Convert.ToInt32(v),
        "bigint" => Convert.ToInt64(v),
        "bit" => Convert.ToBoolean(v),
        "decimal" or "numeric" or "money" => Convert.ToDecimal(v),
        "float" or "real" => Convert.ToDouble(v),
        "datetime" or "smalldatetime" or "datetime2" or "date" => Convert.ToDateTime(v),
        "varbinary" or "binary" or "image" => (byte[])v,
        _ => Convert.ToString(v, CultureInfo.InvariantCulture),
    };
}

/// <summary>One TDS connection's PostgreSQL session.</summary>
sealed class Sesja : IDisposable
{
    readonly NpgsqlConnection pg;
    volatile NpgsqlCommand? biezace;
    public HashSet<string> Tinyint { get; } = new();

    public Sesja(string pgConnectionString, string baza)
    {
        var b = new NpgsqlConnectionStringBuilder(pgConnectionString)
        { Database = baza, Pooling = false, SearchPath = "dbo,public", ApplicationName = "SqlServerStandIn" };
        if (TimeZoneInfo.Local.HasIanaId) b.Timezone = TimeZoneInfo.Local.Id;
        pg = new NpgsqlConnection(b.ConnectionString);
        pg.Open();
        Wykonaj("SELECT lower(column_name) FROM information_schema.columns WHERE domain_name = 'tinyint' UNION " +
                "SELECT lower(a.n) FROM pg_proc p, unnest(p.proargnames, p.proallargtypes) a(n, t) WHERE a.t = 'tinyint'::regtype",
            [], r => { while (r.Read()) Tinyint.Add(r.GetString(0)); return 0; });
    }

    /// <summary>RESETCONNECTION: what sp_reset_connection frees, here the session locks.</summary>
    public void Resetuj() => Wykonaj("SELECT pg_advisory_unlock_all()", [], r => 0);

    public void Anuluj()
    {
        try { biezace?.Cancel(); } catch (Exception) { }
    }

    public T Wykonaj<T>(string sql, List<Zmienna> parametry, Func<NpgsqlDataReader, T> czytaj)
    {
        bool tekst = false;
        while (true)
        {
            using var cmd = new NpgsqlCommand(sql, pg) { CommandTimeout = 0 };
            foreach (var p in parametry)
                cmd.Parameters.Add(new NpgsqlParameter
                {
                    NpgsqlDbType = tekst && p.TypNpg == NpgsqlDbType.Unknown ? NpgsqlDbType.Text : p.TypNpg,
                    Value = p.Wartosc ?? DBNull.Value,
                });
            biezace = cmd;
            try
            {
                using var r = cmd.ExecuteReader();
                return czytaj(r);
            }
            catch (PostgresException e) when (e.SqlState == "42P18" && !tekst) { tekst = true; }
            finally { biezace = null; }
        }
    }

    public void Dispose() => pg.Dispose();
}

sealed class Wsad
{
    abstract record Instr;
    sealed record Deklaracja(List<(string Nazwa, string Typ, List<Token>? Wyr)> Zmienne) : Instr;
    sealed record Ustaw(string Nazwa, List<Token> Wyr) : Instr;
    sealed record Jezeli(List<Token> Warunek, Instr Tak, Instr? Nie) : Instr;
    sealed record Powrot : Instr;
    sealed record Wywolanie(string? Wynik, string Proc, List<List<Token>> Argumenty) : Instr;
    sealed record Zapytanie(List<Token> Tokeny) : Instr;
    sealed record Blok(List<Instr> Lista) : Instr;
    sealed record Pomin : Instr;

    static readonly HashSet<string> Poczatki = new(StringComparer.OrdinalIgnoreCase)
        { "SELECT", "UPDATE", "INSERT", "DELETE", "DECLARE", "SET", "IF", "ELSE", "EXEC", "EXECUTE", "RETURN", "BEGIN", "END", "PRINT" };

    readonly Sesja sesja;
    readonly Dictionary<string, Zmienna> zmienne = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, string> nazwy = new(StringComparer.OrdinalIgnoreCase);
    List<Token> t = [];
    int i;
    bool koniec;

    /// <summary>Result sets (ZbiorWynikow) and counts of changed rows (long), in order.</summary>
    public List<object> Wyniki { get; } = [];

    public Wsad(Sesja sesja, IEnumerable<KeyValuePair<string, Zmienna>>? parametry = null)
    {
        this.sesja = sesja;
        foreach (var p in parametry ?? []) zmienne[p.Key] = p.Value;
        // @@error stays 0 for the whole batch because nothing here updates it, while SQL Server
        // sets it after every statement.
        zmienne["@@error"] = new Zmienna("int", 0);
        zmienne["@@rowcount"] = new Zmienna("int", 0);
    }

    public void Wykonaj(string tekst)
    {
        t = Tlumacz.Tokeny(tekst);
        foreach (var k in t.Where(k => k.Rodzaj == RodzajTokenu.Slowo)) nazwy[k.Tekst] = k.Tekst;
        var lista = new List<Instr>();
        for (i = 0; Nastepna() is { } ins;) lista.Add(ins);
        foreach (var ins in lista) Wykonaj(ins);
    }

    /// <summary>A procedure by RPC: its PostgreSQL function with the named arguments; gives its return value.</summary>
    public int Procedura(string nazwa, List<(string Nazwa, Zmienna Wartosc)> parametry)
    {
        var arg = parametry.Select((p, k) => (p.Nazwa.Length > 1 ? p.Nazwa.TrimStart('@') + " => " : "") + "$" + (k + 1));
        return Wywolaj(nazwa, string.Join(", ", arg), parametry.Select(p => p.Wartosc).ToList());
    }

    int Wywolaj(string nazwa, string argumenty, List<Zmienna> parametry)
    {
        if (!Regex.IsMatch(nazwa, @"^[\w.\[\]]+$")) throw new BladSql(2812, $"Could not find stored procedure '{nazwa}'.");
        try
        {
            var sql = $"SELECT {nazwa.Replace("[", "").Replace("]", "")}({argumenty})";
            return Convert.ToInt32(sesja.Wykonaj(sql, parametry, r => r.Read() && !r.IsDBNull(0) ? r.GetValue(0) : 0));
        }
        catch (PostgresException e) when (e.SqlState == "42883")
        {
            throw new BladSql(2812, $"Could not find stored procedure '{nazwa}'.");
        }
    }

    Instr? Nastepna()
    {
        while (i < t.Count && t[i].JestSymbol(";")) i++;
        if (i >= t.Count) return null;
        var k = t[i];
        switch (k.Rodzaj == RodzajTokenu.Slowo ? k.Tekst.ToUpperInvariant() : k.Tekst)
        {
            case "DECLARE":
                var lista = new List<(string, string, List<Token>?)>();
                do
                {
                    i++;
                    var nazwa = t[i++].Tekst;
                    if (t[i].Jest("AS")) i++;
                    var typ = t[i++].Tekst;
                    // A length or precision in parentheses is skipped, so a varchar(10) variable
                    // keeps a longer assigned string whole and a decimal(5,2) variable keeps every
                    // digit, where SQL Server truncates, rounds or rejects the value.
                    if (i < t.Count && t[i].JestSymbol("(")) i = Tlumacz.Zamkniecie(t, i) + 1;
                    List<Token>? wyr = null;
                    if (i < t.Count && t[i].JestSymbol("=")) { i++; wyr = DoGranicy(przecinek: true); }
                    lista.Add((nazwa, typ, wyr));
                } while (i < t.Count && t[i].JestSymbol(","));
                return new Deklaracja(lista);
            case "SET":
                i++;
                if (t[i].Rodzaj == RodzajTokenu.Zmienna && t[i + 1].JestSymbol("="))
                {
                    i += 2;
                    return new Ustaw(t[i - 2].Tekst, DoGranicy());
                }
                // All SET options are ignored. With SET NOCOUNT ON, for example, row counts are
                // still recorded in Wyniki, whereas SQL Server stops reporting them.
                DoGranicy(); // SET NOCOUNT ON and the like
                return new Pomin();
            case "IF":
                i++;
                var warunek = DoGranicy();
                var tak = Nastepna() ?? throw new BladSql(102, "Incorrect syntax near the end of the batch.");
                Instr? nie = null;
                if (i < t.Count && t[i].Jest("ELSE")) { i++; nie = Nastepna(); }
                return new Jezeli(warunek, tak, nie);
            case "RETURN":
                i++;
                if (i < t.Count && !(t[i].Rodzaj == RodzajTokenu.Slowo && Poczatki.Contains(t[i].Tekst))) DoGranicy();
                return new Powrot();
            case "EXEC" or "EXECUTE":
                i++;
                string? wynik = null;
                if (t[i].Rodzaj == RodzajTokenu.Zmienna && t[i + 1].JestSymbol("=")) { wynik = t[i].Tekst; i += 2; }
                var proc = t[i++].Tekst;
                while (i + 1 < t.Count && t[i].JestSymbol(".")) { proc += "." + t[i + 1].Tekst; i += 2; }
                var argumenty = DoGranicy();
                return new Wywolanie(wynik, proc, argumenty.Count == 0 ? [] : Tlumacz.Podziel(argumenty));
            case "BEGIN":
                i++;
                // BEGIN TRAN is discarded, so the statements that follow run without an explicit
                // transaction and are not rolled back together, unlike in SQL Server.
                if (t[i].Jest("TRAN") || t[i].Jest("TRANSACTION")) { DoGranicy(); return new Pomin(); }
                var blok = new List<Instr>();
                while (i < t.Count && !t[i].Jest("END")) blok.Add(Nastepna() ?? throw new BladSql(102, "Incorrect syntax: missing END."));
                i++;
                return new Blok(blok);
            case "PRINT":
                i++;
                // PRINT text is skipped without being evaluated, so no message is produced, while
                // SQL Server sends it to the client as an informational message.
                DoGranicy();
                return new Pomin();
            case "SELECT" or "UPDATE" or "INSERT" or "DELETE":
                i++;
                return new Zapytanie([k, .. DoGranicy(pierwszy: k.Tekst.ToUpperInvariant())]);
            default:
                throw new BladSql(102, $"Incorrect syntax near '{k.Tekst}'.");
        }
    }

    // Tokens up to the end of the statement: ';' or the next statement's keyword outside parentheses and CASE.
    List<Token> DoGranicy(bool przecinek = false, string? pierwszy = null)
    {
        var w = new List<Token>();
        int gl = 0, kejs = 0;
        bool set = false;
        for (; i < t.Count; i++)
        {
            var k = t[i];
            if (k.JestSymbol("(")) gl++;
            else if (k.JestSymbol(")")) gl--;
            else if (gl == 0)
            {
                if (k.JestSymbol(";") || (przecinek && k.JestSymbol(","))) break;
                if (k.Jest("CASE")) kejs++;
                else if (k.Jest("END") && kejs > 0) kejs--;
                else if (kejs > 0 && k.Jest("ELSE")) { }
                else if (pierwszy == "UPDATE" && k.Jest("SET") && !set) set = true;
                else if (k.Jest("SELECT") && (pierwszy == "INSERT" || (w.Count > 0 && (w[^1].Jest("UNION") || w[^1].Jest("ALL"))))) { }
                else if (k.Rodzaj == RodzajTokenu.Slowo && Poczatki.Contains(k.Tekst)) break;
            }
            w.Add(k);
        }
        return w;
    }

    void Wykonaj(Instr ins)
    {
        if (koniec) return;
        switch (ins)
        {
            case Deklaracja d:
                foreach (var (nazwa, typ, wyr) in d.Zmienne)
                {
                    zmienne[nazwa] = new Zmienna(typ);
                    if (wyr != null) zmienne[nazwa].Ustaw(Skalar(wyr));
                }
                break;
            case Ustaw u:
                Zm(u.Nazwa).Ustaw(Skalar(u.Wyr));
                break;
            case Jezeli j:
                List<Token> warunek = [new(RodzajTokenu.Slowo, "CASE"), new(RodzajTokenu.Slowo, "WHEN"), .. j.Warunek,
                    new(RodzajTokenu.Slowo, "THEN"), new(RodzajTokenu.Liczba, "1"), new(RodzajTokenu.Slowo, "ELSE"),
                    new(RodzajTokenu.Liczba, "0"), new(RodzajTokenu.Slowo, "END")];
                if (Convert.ToInt32(Skalar(warunek)) == 1) Wykonaj(j.Tak);
                else if (j.Nie != null) Wykonaj(j.Nie);
                break;
            case Powrot:
                koniec = true;
                break;
            case Wywolanie e:
                var parametry = new List<Zmienna>();
                var arg = e.Argumenty.Select(a =>
                {
                    bool nazwany = a.Count > 2 && a[0].Rodzaj == RodzajTokenu.Zmienna && a[1].JestSymbol("=");
                    var sql = Tlumacz.NaPg(nazwany ? a[2..] : a, z => Parametr(z, parametry), out _);
                    return (nazwany ? a[0].Tekst[1..] + " => " : "") + sql;
                });
                int wynik = Wywolaj(e.Proc, string.Join(", ", arg), parametry);
                if (e.Wynik != null) Zm(e.Wynik).Ustaw(wynik);
                break;
            case Zapytanie z:
                Zapytaj(z.Tokeny);
                break;
            case Blok b:
                b.Lista.ForEach(Wykonaj);
                break;
        }
    }

    Zmienna Zm(string nazwa) =>
        zmienne.TryGetValue(nazwa, out var z) ? z : throw new BladSql(137, $"Must declare the scalar variable \"{nazwa}\".");

    string Parametr(Token z, List<Zmienna> parametry)
    {
        var zm = Zm(z.Tekst);
        int k = parametry.IndexOf(zm);
        if (k < 0) { parametry.Add(zm); k = parametry.Count - 1; }
        return "$" + (k + 1);
    }

    object? Skalar(List<Token> wyr)
    {
        var parametry = new List<Zmienna>();
        var sql = "SELECT " + Tlumacz.NaPg(wyr, z => Parametr(z, parametry), out _);
        return sesja.Wykonaj(sql, parametry, r => r.Read() && !r.IsDBNull(0) ? r.GetValue(0) : null);
    }

    void Zapytaj(List<Token> tokeny)
    {
        // SELECT @a = x, @b = y FROM ...: no result set; the variables take the last row's values.
        List<string>? cele = null;
        if (tokeny.Count > 2 && tokeny[0].Jest("SELECT") && tokeny[1].Rodzaj == RodzajTokenu.Zmienna && tokeny[2].JestSymbol("="))
        {
            int from = Tlumacz.Szukaj(tokeny, k => tokeny[k].Jest("FROM"));
            var pozycje = Tlumacz.Podziel(tokeny[1..from]);
            cele = pozycje.Select(p => p[0].Tekst).ToList();
            var nowe = new List<Token> { tokeny[0] };
            foreach (var p in pozycje) { if (nowe.Count > 1) nowe.Add(new(RodzajTokenu.Symbol, ",")); nowe.AddRange(p.Skip(2)); }
            tokeny = [.. nowe, .. tokeny[from..]];
        }
        var parametry = new List<Zmienna>();
        var sql = Tlumacz.NaPg(tokeny, z => Parametr(z, parametry), out bool json);
        long ile = sesja.Wykonaj(sql, parametry, r =>
        {
            if (cele != null)
            {
                long n = 0;
                for (; r.Read(); n++)
                    for (int k = 0; k < cele.Count; k++) Zm(cele[k]).Ustaw(r.IsDBNull(k) ? null : r.GetValue(k));
                return n;
            }
            if (r.FieldCount == 0)
            {
                if (r.RecordsAffected >= 0) Wyniki.Add((long)r.RecordsAffected);
                return Math.Max(r.RecordsAffected, 0);
            }
            var z = ZbiorWynikow.Czytaj(r, n => nazwy.TryGetValue(n, out var o) || Schemat.Nazwy.TryGetValue(n, out o) ? o : n, sesja.Tinyint);
            Wyniki.Add(json ? z.JakoJson() : z);
            return z.Wiersze.Count;
        });
        zmienne["@@rowcount"].Wartosc = (int)ile;
    }
}
