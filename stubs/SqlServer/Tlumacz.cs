// Stand-in for SQL Server's T-SQL dialect: turns one statement the KDS app sends into PostgreSQL by
// targeted rewriting of its tokens (table hints, TOP, CONVERT, ISNULL, GETDATE, @@version, SERVERPROPERTY,
// ORDER BY with NULLs first, FOR JSON, variables as $n parameters). Not a general T-SQL compiler.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

enum RodzajTokenu { Slowo, Zmienna, Tekst, Liczba, Symbol }

sealed record Token(RodzajTokenu Rodzaj, string Tekst)
{
    public bool Jest(string slowo) => Rodzaj == RodzajTokenu.Slowo && Tekst.Equals(slowo, StringComparison.OrdinalIgnoreCase);
    public bool JestSymbol(string s) => Rodzaj == RodzajTokenu.Symbol && Tekst == s;
}

static class Tlumacz
{
    public const string WersjaProduktu = "16.0.1000.6";
    static readonly HashSet<string> Wskazowki = new(StringComparer.OrdinalIgnoreCase)
        { "NOLOCK", "NOEXPAND", "READUNCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST", "PAGLOCK", "TABLOCK", "XLOCK" };

    public static List<Token> Tokeny(string sql)
    {
        var w = new List<Token>();
        int i = 0, n = sql.Length;
        char Znak(int k) => k < n ? sql[k] : '\0';
        while (i < n)
        {
            char c = sql[i];
            if (char.IsWhiteSpace(c)) i++;
            else if (c == '-' && Znak(i + 1) == '-') { while (i < n && sql[i] != '\n') i++; }
            else if (c == '/' && Znak(i + 1) == '*') { int k = sql.IndexOf("*/", i + 2, StringComparison.Ordinal); i = k < 0 ? n : k + 2; }
            else if (c == '\'' || (c is 'N' or 'n' && Znak(i + 1) == '\''))
            {
                if (c != '\'') i++;
                w.Add(new(RodzajTokenu.Tekst, Cytat(sql, ref i, '\'')));
            }
            else if (c is '[' or '"') w.Add(new(RodzajTokenu.Slowo, Cytat(sql, ref i, c == '[' ? ']' : '"')));
            else if (char.IsLetter(c) || c is '_' or '#' or '@')
            {
                int s = i++;
                while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] is '_' or '#' or '$' or '@')) i++;
                w.Add(new(c == '@' ? RodzajTokenu.Zmienna : RodzajTokenu.Slowo, sql[s..i]));
            }
            else if (char.IsDigit(c) || (c == '.' && char.IsDigit(Znak(i + 1))))
            {
                int s = i;
                while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                w.Add(new(RodzajTokenu.Liczba, sql[s..i]));
            }
            else
            {
                var dwa = sql.Substring(i, Math.Min(2, n - i));
                var sym = dwa is "<=" or ">=" or "<>" or "!=" ? dwa : c.ToString();
                w.Add(new(RodzajTokenu.Symbol, sym));
                i += sym.Length;
            }
        }
        return w;
    }

    // Reads a quoted string or identifier starting at sql[i]; a doubled closing character stands for itself.
    static string Cytat(string sql, ref int i, char koniec)
    {
        var sb = new StringBuilder();
        for (i++; i < sql.Length; i++)
        {
            if (sql[i] != koniec) sb.Append(sql[i]);
            else if (i + 1 < sql.Length && sql[i + 1] == koniec) sb.Append(sql[++i]);
            else { i++; break; }
        }
        return sb.ToString();
    }

    public static int Zamkniecie(List<Token> t, int otwarcie)
    {
        for (int i = otwarcie, gl = 0; i < t.Count; i++)
        {
            if (t[i].JestSymbol("(")) gl++;
            else if (t[i].JestSymbol(")") && --gl == 0) return i;
        }
        throw new BladSql(102, "Incorrect syntax: missing ')'.");
    }

    // The index of the first token outside parentheses that jest accepts, else t.Count.
    public static int Szukaj(List<Token> t, Func<int, bool> jest)
    {
        for (int i = 0, gl = 0; i < t.Count; i++)
        {
            if (t[i].JestSymbol("(")) gl++;
            else if (t[i].JestSymbol(")")) gl--;
            else if (gl == 0 && jest(i)) return i;
        }
        return t.Count;
    }

    // Splits tokens at commas outside parentheses.
    public static List<List<Token>> Podziel(List<Token> t)
    {
        var w = new List<List<Token>> { new() };
        int gl = 0;
        foreach (var k in t)
        {
            if (k.JestSymbol("(")) gl++;
            else if (k.JestSymbol(")")) gl--;
            if (gl == 0 && k.JestSymbol(",")) w.Add(new());
            else w[^1].Add(k);
        }
        return w;
    }

    /// <summary>
    /// Types not listed here, such as uniqueidentifier or varchar, become text, and tinyint becomes
    /// smallint, so CONVERT(tinyint, 300) yields 300 where SQL Server raises an overflow error, and
    /// CONVERT(varchar(5), 'abcdefgh') keeps all eight characters where SQL Server cuts them to
    /// five.
    /// </summary>
    public static string TypPg(string typ, string argumenty = "") => typ.ToLowerInvariant() switch
    {
        "tinyint" or "smallint" => "smallint",
        "int" or "integer" => "integer",
        "bigint" => "bigint",
        "bit" => "boolean",
        "decimal" or "numeric" => "numeric" + argumenty,
        "money" or "smallmoney" => "numeric(19,4)",
        "float" or "real" => "double precision",
        "datetime" or "smalldatetime" or "datetime2" => "timestamp",
        "date" => "date",
        "varbinary" or "binary" or "image" => "bytea",
        _ => "text",
    };

    /// <summary>One statement in PostgreSQL. Variables become what <paramref name="parametr"/> gives for
    /// them; json is set when the statement ends in FOR JSON (the caller builds the JSON text).</summary>
    public static string NaPg(List<Token> wej, Func<Token, string> parametr, out bool json)
    {
        var t = new List<Token>();
        for (int i = 0; i < wej.Count; i++)
        {
            // Table hints are dropped entirely, so NOLOCK, UPDLOCK, HOLDLOCK and the rest change
            // no locking, unlike SQL Server.
            if (wej[i].Jest("WITH") && i + 2 < wej.Count && wej[i + 1].JestSymbol("(") && Wskazowki.Contains(wej[i + 2].Tekst))
                i = Zamkniecie(wej, i + 1);
            else t.Add(wej[i]);
        }
        // Everything from FOR JSON onward is cut and only a flag comes back, so options such as
        // ROOT or INCLUDE_NULL_VALUES never reach the JSON the caller builds.
        int forJson = Szukaj(t, i => i + 1 < t.Count && t[i].Jest("FOR") && t[i + 1].Jest("JSON"));
        json = forJson < t.Count;
        t.RemoveRange(forJson, t.Count - forJson);
        string? limit = null;
        int top = t.Count > 1 && t[0].Jest("SELECT") ? (t[1].Jest("DISTINCT") || t[1].Jest("ALL") ? 2 : 1) : -1;
        if (top > 0 && top < t.Count && t[top].Jest("TOP"))
        {
            int koniec = t[top + 1].JestSymbol("(") ? Zamkniecie(t, top + 1) : top + 1;
            limit = Emituj(t, top + 1, koniec + 1, parametr);
            t.RemoveRange(top, koniec + 1 - top);
        }
        var sql = Emituj(t, 0, t.Count, parametr);
        return limit == null ? sql : sql + " LIMIT " + limit;
    }

    static string Emituj(List<Token> t, int od, int doo, Func<Token, string> parametr)
    {
        var sb = new StringBuilder();
        int gl = 0;
        int? order = null;
        bool desc = false;
        void Wypisz(string s)
        {
            if (sb.Length > 0 && !s.StartsWith('.') && sb[^1] != '.') sb.Append(' ');
            sb.Append(s);
        }
        void ZamknijOrder() { if (order != null) Wypisz(desc ? "NULLS LAST" : "NULLS FIRST"); }
        for (int i = od; i < doo; i++)
        {
            var k = t[i];
            bool wywolanie = i + 1 < doo && t[i + 1].JestSymbol("(");
            if (order == gl && (k.JestSymbol(",") || k.Jest("LIMIT") || k.Jest("OFFSET"))) ZamknijOrder();
            if (order == gl && k.Jest("LIMIT")) order = null;
            if (k.JestSymbol("(")) gl++;
            else if (k.JestSymbol(")"))
            {
                if (order == gl) { ZamknijOrder(); order = null; }
                gl--;
            }
            if (k.Jest("ORDER") && i + 1 < doo && t[i + 1].Jest("BY")) { Wypisz("ORDER BY"); i++; order = gl; desc = false; continue; }
            if (order == gl && !k.JestSymbol(",")) desc = k.Jest("DESC");
            if (k.Jest("CONVERT") && wywolanie)
            {
                int z = Zamkniecie(t, i + 1);
                var czesci = Podziel(t.GetRange(i + 2, z - i - 2));
                var typ = czesci[0];
                var arg = typ.Count > 1 ? string.Concat(typ.Skip(1).Select(x => x.Tekst)) : "";
                var wyr = czesci[1];
                // A third CONVERT argument, the style, is never read, so date and number formats
                // that SQL Server would choose by style are not applied.
                Wypisz("CAST(" + Emituj(wyr, 0, wyr.Count, parametr) + " AS " + TypPg(typ[0].Tekst, arg) + ")");
                i = z;
            }
            else if (k.Jest("SERVERPROPERTY") && wywolanie)
            {
                int z = Zamkniecie(t, i + 1);
                // Every property other than ProductVersion gives NULL here, whereas SQL Server
                // returns values for properties such as Edition or ServerName.
                Wypisz(t[i + 2].Tekst.Equals("ProductVersion", StringComparison.OrdinalIgnoreCase) ? $"'{WersjaProduktu}'" : "NULL");
                i = z;
            }
            else if (k.Jest("GETDATE") && wywolanie) { Wypisz("LOCALTIMESTAMP(3)"); i += 2; }
            else if (k.Jest("ISNULL") && wywolanie) Wypisz("COALESCE");
            else if (k.Rodzaj == RodzajTokenu.Zmienna)
                Wypisz(k.Tekst.Equals("@@version", StringComparison.OrdinalIgnoreCase)
                    ? $"'Microsoft SQL Server {WersjaProduktu} (stand-in on ' || version() || ')'" : parametr(k));
            else Wypisz(Pg(k));
        }
        ZamknijOrder();
        return sb.ToString();
    }

    static string Pg(Token k) => k.Rodzaj switch
    {
        RodzajTokenu.Tekst => "'" + k.Tekst.Replace("'", "''") + "'",
        RodzajTokenu.Slowo when !Regex.IsMatch(k.Tekst, "^[A-Za-z_][A-Za-z0-9_$]*$") => "\"" + k.Tekst.ToLowerInvariant().Replace("\"", "\"\"") + "\"",
        _ => k.Tekst,
    };
}
