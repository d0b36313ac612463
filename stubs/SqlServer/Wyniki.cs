// Stand-in for SQL Server's result sets: PostgreSQL rows read into the SQL Server column types the app's
// mappers expect (int, smallint, tinyint, bigint, bit, decimal, float, datetime, nvarchar, varbinary), and
// FOR JSON AUTO text built from them.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using Npgsql;

namespace SqlServerStandIn;

enum TypTds { TinyInt, SmallInt, Int, BigInt, Bit, Decimal, Float, DateTime, NVarChar, VarBinary }

sealed record Kolumna(string Nazwa, TypTds Typ, byte Skala = 0, bool Max = false);

/// <summary>An error as SQL Server would number it; it goes back to the client as an ERROR token.</summary>
sealed class BladSql(int numer, string tresc) : Exception(tresc)
{
    public int Numer { get; } = numer;
}

sealed class ZbiorWynikow(List<Kolumna> kolumny, List<object?[]> wiersze)
{
    public List<Kolumna> Kolumny { get; } = kolumny;
    public List<object?[]> Wiersze { get; } = wiersze;

    public static ZbiorWynikow Czytaj(NpgsqlDataReader r, Func<string, string> nazwa, HashSet<string> tinyint)
    {
        var wiersze = new List<object?[]>();
        while (r.Read())
        {
            var w = new object?[r.FieldCount];
            for (int i = 0; i < w.Length; i++) w[i] = r.IsDBNull(i) ? null : r.GetValue(i);
            wiersze.Add(w);
        }
        var kolumny = new List<Kolumna>();
        for (int i = 0; i < r.FieldCount; i++)
        {
            string pg = r.GetDataTypeName(i), n = r.GetName(i);
            var typ = pg switch
            {
                "smallint" => tinyint.Contains(n) ? TypTds.TinyInt : TypTds.SmallInt,
                "integer" => TypTds.Int,
                "bigint" => TypTds.BigInt,
                "boolean" => TypTds.Bit,
                "double precision" or "real" => TypTds.Float,
                "bytea" => TypTds.VarBinary,
                _ when pg.StartsWith("numeric") => TypTds.Decimal,
                _ when pg.StartsWith("timestamp") || pg == "date" => TypTds.DateTime,
                _ => TypTds.NVarChar,
            };
            int k = i;
            if (typ == TypTds.NVarChar)
                foreach (var w in wiersze) w[k] = w[k] is null or string ? w[k] : Convert.ToString(w[k], CultureInfo.InvariantCulture);
            var wartosci = wiersze.Select(w => w[k]).Where(v => v != null).ToList();
            byte skala = typ != TypTds.Decimal ? (byte)0
                : pg.Contains(',') ? byte.Parse(pg[(pg.IndexOf(',') + 1)..].TrimEnd(')'))
                : (byte)wartosci.Select(v => (int)((decimal)v!).Scale).DefaultIfEmpty(0).Max();
            // The max flag here comes from the lengths of the values read (over 4000 characters or
            // 8000 bytes). SQL Server instead takes nvarchar(max) and varbinary(max) from the
            // declared column type.
            bool max = typ == TypTds.NVarChar ? wartosci.Any(v => ((string)v!).Length > 4000)
                : typ == TypTds.VarBinary && wartosci.Any(v => ((byte[])v!).Length > 8000);
            kolumny.Add(new Kolumna(n == "?column?" ? "" : nazwa(n), typ, skala, max));
        }
        return new ZbiorWynikow(kolumny, wiersze);
    }

    /// <summary>FOR JSON AUTO: an array of objects named by the columns, NULLs left out, in rows of
    /// 2033 characters as SQL Server sends it (none for no rows).</summary>
    public ZbiorWynikow JakoJson()
    {
        var wiersze = new List<object?[]>();
        if (Wiersze.Count > 0)
        {
            using var m = new MemoryStream();
            using (var j = new Utf8JsonWriter(m, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                j.WriteStartArray();
                // Every row becomes one flat object with a property per column. SQL Server's FOR
                // JSON AUTO instead nests the columns of each further joined table as an array
                // inside the row of the table before it.
                foreach (var w in Wiersze)
                {
                    j.WriteStartObject();
                    for (int i = 0; i < w.Length; i++)
                    {
                        if (w[i] == null) continue;
                        j.WritePropertyName(Kolumny[i].Nazwa);
                        switch (w[i])
                        {
                            case bool b: j.WriteBooleanValue(b); break;
                            case decimal d: j.WriteNumberValue(d); break;
                            case double d: j.WriteNumberValue(d); break;
                            case short or int or long: j.WriteNumberValue(Convert.ToInt64(w[i])); break;
                            case DateTime d: j.WriteStringValue(d.ToString("yyyy-MM-ddTHH:mm:ss") + (d.Millisecond > 0 ? d.ToString(".fff") : "")); break;
                            case byte[] b: j.WriteBase64StringValue(b); break;
                            default: j.WriteStringValue(Convert.ToString(w[i], CultureInfo.InvariantCulture)); break;
                        }
                    }
                    j.WriteEndObject();
                }
                j.WriteEndArray();
            }
            var tekst = System.Text.Encoding.UTF8.GetString(m.ToArray());
            for (int i = 0; i < tekst.Length; i += 2033)
                wiersze.Add([tekst.Substring(i, Math.Min(2033, tekst.Length - i))]);
        }
        return new ZbiorWynikow([new Kolumna("JSON_F52E2B61-18A1-11d1-B105-00805F49916B", TypTds.NVarChar)], wiersze);
    }
}
