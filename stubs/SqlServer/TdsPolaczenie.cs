// Stand-in for SQL Server's side of one TDS connection: PRELOGIN (encryption on, TLS carried in PRELOGIN
// packets), LOGIN7 checked against the settings, then SQL batches, RPCs (sp_executesql and procedures by
// name), attention and RESETCONNECTION, answered with the tokens SqlClient reads.
using System.Buffers.Binary;
using System.Net.Security;
using System.Numerics;
using System.Security.Authentication;
using System.Text;
using Npgsql;

namespace SqlServerStandIn;

sealed class TdsPolaczenie(TdsServer serwer, Stream siec)
{
    internal const byte Wynik = 0x04, Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    Stream? tls;
    Stream Kanal => tls ?? siec;
    int rozmiarPakietu = 4096;
    Sesja? sesja;

    public async Task Obsluz()
    {
        try
        {
            if (await Przywitanie()) await Petla();
        }
        catch (Exception e) when (e is IOException or AuthenticationException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("SqlServerStandIn: " + e); }
        finally
        {
            sesja?.Dispose();
            Kanal.Dispose();
        }
    }

    async Task<bool> Przywitanie()
    {
        if ((await Czytaj())?.Typ != 0x12) return false;
        // VERSION 16.0.1000, ENCRYPTION on, INSTOPT ok, THREADID empty, MARS off.
        byte[] pre = [0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF,
            16, 0, 0x03, 0xE8, 0, 0, 1, 0, 0];
        await Wyslij(Wynik, pre);
        var owijka = new OwijkaTls(siec);
        var ssl = new SslStream(owijka);
        await ssl.AuthenticateAsServerAsync(new SslServerAuthenticationOptions
        { ServerCertificate = serwer.Certyfikat, EnabledSslProtocols = SslProtocols.Tls12 });
        owijka.Uzgadnianie = false;
        tls = ssl;

        var login = await Czytaj();
        if (login?.Typ != 0x10) return false;
        var d = login.Value.Dane;
        string Pole(int p) => Encoding.Unicode.GetString(d, Le16(d, p), Le16(d, p + 2) * 2);
        string uzytkownik = Pole(40), baza = Pole(68);
        var haslo = d.AsSpan(Le16(d, 44), Le16(d, 46) * 2).ToArray();
        for (int k = 0; k < haslo.Length; k++) { int b = haslo[k] ^ 0xA5; haslo[k] = (byte)((b << 4 | b >> 4) & 0xFF); }
        var odp = new Odpowiedz();
        if (!uzytkownik.Equals(serwer.Login, StringComparison.OrdinalIgnoreCase) || Encoding.Unicode.GetString(haslo) != serwer.Haslo)
            return await Odmowa(odp, 18456, 14, $"Login failed for user '{uzytkownik}'.");
        // An empty database name falls back to the database in the PostgreSQL connection string,
        // or to postgres. SQL Server would use the login's default database instead.
        if (baza == "") baza = new NpgsqlConnectionStringBuilder(serwer.Pg).Database ?? "postgres";
        try { sesja = new Sesja(serwer.Pg, baza); }
        catch (Exception e) when (e is NpgsqlException or InvalidOperationException)
        {
            return await Odmowa(odp, 4060, 11, $"Cannot open database \"{baza}\" requested by the login. The login failed.");
        }
        int pakiet = Math.Clamp(BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(8)), 512, 32767);
        odp.EnvChange(1, baza, "master");
        odp.Komunikat(0xAB, 5701, 0, $"Changed database context to '{baza}'.");
        odp.EnvKolacja();
        odp.EnvChange(2, "us_english", "");
        odp.Komunikat(0xAB, 5703, 0, "Changed language setting to us_english.");
        odp.LoginAck();
        odp.EnvChange(4, pakiet.ToString(), rozmiarPakietu.ToString());
        odp.Done(Done, 0, 0, 0);
        await Wyslij(Wynik, odp.Bajty());
        rozmiarPakietu = pakiet;
        return true;
    }

    async Task<bool> Odmowa(Odpowiedz odp, int numer, byte klasa, string tresc)
    {
        odp.Komunikat(0xAA, numer, klasa, tresc);
        odp.Done(Done, 2, 0, 0);
        await Wyslij(Wynik, odp.Bajty());
        return false;
    }

    async Task Petla()
    {
        Task? praca = null;
        while (await Czytaj() is { } m)
        {
            if (praca != null) { if (m.Typ == 6) sesja!.Anuluj(); await praca; praca = null; }
            if (m.Typ != 6) { praca = Task.Run(() => Zadanie(m.Typ, m.Status, m.Dane)); continue; }
            var ack = new Odpowiedz();
            ack.Done(Done, 0x20, 0, 0);
            await Wyslij(Wynik, ack.Bajty());
        }
        if (praca != null) await praca;
    }

    async Task Zadanie(byte typ, byte status, byte[] d)
    {
        var odp = new Odpowiedz();
        bool rpc = typ == 3;
        try
        {
            if ((status & 0x18) != 0)
            {
                sesja!.Resetuj();
                odp.EnvReset();
            }
            int p = BinaryPrimitives.ReadInt32LittleEndian(d); // ALL_HEADERS
            if (typ == 1)
            {
                var wsad = new Wsad(sesja!);
                try { wsad.Wykonaj(Encoding.Unicode.GetString(d, p, d.Length - p)); }
                finally { odp.Wyniki(wsad.Wyniki, Done); }
                odp.Koniec();
            }
            else if (rpc) Rpc(d, p, odp);
            else throw new BladSql(0, $"Unsupported TDS message type {typ}.");
        }
        catch (Exception e) when (e is not IOException)
        {
            var b = e is BladSql bs ? bs : e is PostgresException pe ? Przetlumacz(pe) : new BladSql(50000, e.Message);
            // Every failure is sent with class 16, whatever its number, while SQL Server uses
            // other classes for some errors, such as 13 for deadlock 1205.
            odp.Komunikat(0xAA, b.Numer, 16, b.Message);
            odp.Done(rpc ? DoneProc : Done, 2, 0, 0);
        }
        await Wyslij(Wynik, odp.Bajty());
    }

    void Rpc(byte[] d, int p, Odpowiedz odp)
    {
        int dl = Le16(d, p);
        p += 2;
        string nazwa = dl == 0xFFFF ? (Le16(d, p) == 10 ? "sp_executesql" : "#" + Le16(d, p)) : Encoding.Unicode.GetString(d, p, dl * 2);
        p += dl == 0xFFFF ? 4 : dl * 2 + 2;
        var parametry = new List<(string Nazwa, Zmienna Wartosc)>();
        while (p < d.Length && d[p] is not (0x80 or 0xFF or 0xFE))
        {
            int n = d[p++];
            var pn = Encoding.Unicode.GetString(d, p, n * 2);
            // The byte skipped after the name is the parameter's status, so OUTPUT parameters are
            // read as inputs and never sent back. SQL Server returns their values after the call.
            p += n * 2 + 1;
            parametry.Add((pn, Parametr(d, ref p)));
        }
        var wsad = new Wsad(sesja!, parametry.Skip(2).Select(x => KeyValuePair.Create(x.Nazwa, x.Wartosc)));
        int wynik = 0;
        if (nazwa.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || nazwa.Equals("sys.sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            try { wsad.Wykonaj((string)parametry[0].Wartosc.Wartosc!); }
            finally { odp.Wyniki(wsad.Wyniki, DoneInProc); }
        }
        else wynik = wsad.Procedura(nazwa, parametry);
        odp.ReturnStatus(wynik);
        odp.Done(DoneProc, 0, 0, 0);
    }

    /// <summary>
    /// Only the SQLSTATE picks the number. The text stays PostgreSQL's MessageText, so messages do
    /// not read like SQL Server's own.
    /// </summary>
    static BladSql Przetlumacz(PostgresException e) => new(e.SqlState switch
    {
        "42P01" => 208,  // invalid object name
        "42703" => 207,  // invalid column name
        "42883" => 195,  // not a recognized function
        "42601" => 102,  // incorrect syntax
        "22P02" or "22007" or "22008" => 245, // conversion failed
        "21000" => 512,  // subquery returned more than 1 value
        "23505" => 2627, // unique key violation
        "23502" => 515,  // cannot insert NULL
        "23503" => 547,  // constraint conflict
        "22003" => 8115, // arithmetic overflow
        "22012" => 8134, // divide by zero
        "57014" => 3617, // cancelled (attention)
        "40P01" => 1205, // deadlock
        _ => 50000,
    }, e.MessageText);

    static Zmienna Parametr(byte[] d, ref int p)
    {
        byte typ = d[p++];
        int n;
        switch (typ)
        {
            case 0x26: // INTN
                int dl = d[p++];
                n = d[p++];
                object? v = n switch { 0 => null, 1 => (short)d[p], 2 => Le16s(d, p), 4 => BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(p)), _ => BinaryPrimitives.ReadInt64LittleEndian(d.AsSpan(p)) };
                p += n;
                return new Zmienna(dl switch { 1 => "tinyint", 2 => "smallint", 4 => "int", _ => "bigint" }, v);
            case 0x68: // BITN
                p++;
                n = d[p++];
                p += n;
                return new Zmienna("bit", n == 0 ? null : d[p - 1] != 0);
            case 0x6A or 0x6C: // DECIMALN, NUMERICN
                p += 2;
                byte skala = d[p++];
                n = d[p++];
                if (n == 0) return new Zmienna("decimal");
                // A value with more digits than System.Decimal holds overflows here, though SQL
                // Server decimals allow up to 38 digits. The catch in Zadanie then turns it into
                // error 50000.
                var m = new BigInteger(d.AsSpan(p + 1, n - 1), isUnsigned: true);
                var dec = (decimal)m / (decimal)BigInteger.Pow(10, skala);
                p += n;
                return new Zmienna("decimal", d[p - n] == 1 ? dec : -dec);
            case 0x6D: // FLTN
                p++;
                n = d[p++];
                p += n;
                return new Zmienna("float", n == 0 ? null : n == 4 ? BitConverter.ToSingle(d, p - 4) : BitConverter.ToDouble(d, p - 8));
            case 0x6F: // DATETIMN
                p++;
                n = d[p++];
                p += n;
                var od1900 = new DateTime(1900, 1, 1);
                return new Zmienna("datetime", n switch
                {
                    0 => null,
                    4 => od1900.AddDays(Le16(d, p - 4)).AddMinutes(Le16(d, p - 2)),
                    _ => od1900.AddDays(BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(p - 8))).AddTicks(BinaryPrimitives.ReadUInt32LittleEndian(d.AsSpan(p - 4)) * TimeSpan.TicksPerSecond / 300),
                });
            case 0x2A: // DATETIME2N
                byte sk = d[p++];
                n = d[p++];
                p += n;
                if (n == 0) return new Zmienna("datetime2");
                long czas = 0;
                for (int k = n - 4; k >= 0; k--) czas = czas << 8 | d[p - n + k];
                int dni = d[p - 3] | d[p - 2] << 8 | d[p - 1] << 16;
                return new Zmienna("datetime2", DateTime.MinValue.AddDays(dni).AddTicks(czas * (long)Math.Pow(10, 7 - sk)));
            case 0xE7 or 0xEF or 0xA5 or 0xAD: // NVARCHAR, NCHAR, BIGVARBINARY, BIGBINARY
                bool max = Le16(d, p) == 0xFFFF, tekst = typ is 0xE7 or 0xEF;
                p += tekst ? 7 : 2;
                byte[]? b = null;
                if (!max && Le16(d, p) != 0xFFFF) b = d.AsSpan(p + 2, Le16(d, p)).ToArray();
                p += max ? 8 : 2 + (b?.Length ?? 0);
                if (max && BinaryPrimitives.ReadUInt64LittleEndian(d.AsSpan(p - 8)) != ulong.MaxValue)
                {
                    var plp = new MemoryStream();
                    for (int c; (c = BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(p))) != 0; p += c) plp.Write(d, p += 4, c);
                    p += 4;
                    b = plp.ToArray();
                }
                return tekst ? new Zmienna("nvarchar", b == null ? null : Encoding.Unicode.GetString(b)) : new Zmienna("varbinary", b);
            // Other types, such as uniqueidentifier, money, date, time, datetimeoffset and
            // non-Unicode varchar, are refused here with error 8016, though SQL Server accepts
            // them.
            default:
                throw new BladSql(8016, $"The incoming RPC parameter of TDS type 0x{typ:X2} is not supported by the stand-in.");
        }
    }

    static int Le16(byte[] d, int p) => BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(p));
    static short Le16s(byte[] d, int p) => BinaryPrimitives.ReadInt16LittleEndian(d.AsSpan(p));

    async Task<(byte Typ, byte Status, byte[] Dane)?> Czytaj()
    {
        var dane = new MemoryStream();
        var nag = new byte[8];
        byte typ = 0, status = 0;
        for (bool pierwszy = true; ; pierwszy = false)
        {
            try { await Kanal.ReadExactlyAsync(nag); }
            catch (EndOfStreamException) { return null; }
            var b = new byte[BinaryPrimitives.ReadUInt16BigEndian(nag.AsSpan(2)) - 8];
            await Kanal.ReadExactlyAsync(b);
            if (pierwszy) (typ, status) = (nag[0], nag[1]);
            dane.Write(b);
            if ((nag[1] & 1) != 0) return (typ, status, dane.ToArray());
        }
    }

    async Task Wyslij(byte typ, byte[] dane)
    {
        var w = new MemoryStream();
        byte id = 1;
        for (int p = 0; p < dane.Length || p == 0; id++)
        {
            int n = Math.Min(rozmiarPakietu - 8, dane.Length - p);
            w.Write([typ, (byte)(p + n >= dane.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, id, 0]);
            w.Write(dane, p, n);
            p += n;
            if (n == 0) break;
        }
        await Kanal.WriteAsync(w.ToArray());
        await Kanal.FlushAsync();
    }
}

/// <summary>Token stream of one response.</summary>
sealed class Odpowiedz
{
    static readonly byte[] Kolacja = [0x09, 0x04, 0xD0, 0x00, 0x34]; // SQL_Latin1_General_CP1_CI_AS
    readonly MemoryStream m = new();
    readonly BinaryWriter w;
    int ostatniDone = -1;

    public Odpowiedz() => w = new BinaryWriter(m);
    public byte[] Bajty() => m.ToArray();

    void B(int b) => w.Write((byte)b);
    void U16(int v) => w.Write((ushort)v);
    void Tekst(string s) => w.Write(Encoding.Unicode.GetBytes(s));
    void BVar(string s) { B(s.Length); Tekst(s); }

    public void EnvChange(byte typ, string nowa, string stara)
    {
        B(0xE3); U16(3 + 2 * (nowa.Length + stara.Length)); B(typ); BVar(nowa); BVar(stara);
    }

    public void EnvKolacja() { B(0xE3); U16(8); B(7); B(5); w.Write(Kolacja); B(0); }

    public void EnvReset() { B(0xE3); U16(3); B(18); B(0); B(0); }

    /// <summary>ERROR (0xAA) or INFO (0xAB).</summary>
    public void Komunikat(byte token, int numer, byte klasa, string tresc)
    {
        // The server name is fixed, the procedure name is empty, and state and line number are
        // always 1, whatever produced the message.
        const string serwer = "KDS-SQL";
        B(token); U16(4 + 1 + 1 + 2 + 2 * tresc.Length + 1 + 2 * serwer.Length + 1 + 4);
        w.Write(numer); B(1); B(klasa); U16(tresc.Length); Tekst(tresc); BVar(serwer); BVar(""); w.Write(1);
    }

    public void LoginAck()
    {
        const string nazwa = "Microsoft SQL Server";
        B(0xAD); U16(1 + 4 + 1 + 2 * nazwa.Length + 4);
        B(1); w.Write([0x74, 0, 0, 4]); BVar(nazwa); w.Write([16, 0, 0x03, 0xE8]);
    }

    public void Done(byte token, int status, int polecenie, long ile)
    {
        if (token != TdsPolaczenie.DoneProc) ostatniDone = (int)m.Position + 1;
        B(token); U16(status); U16(polecenie); w.Write(ile);
    }

    /// <summary>End of a batch: the last DONE loses its "more" bit, or a DONE is added.</summary>
    public void Koniec()
    {
        w.Flush();
        if (ostatniDone < 0) Done(TdsPolaczenie.Done, 0, 0, 0);
        else m.GetBuffer()[ostatniDone] &= 0xFE;
    }

    public void ReturnStatus(int v) { B(0x79); w.Write(v); }

    public void Wyniki(List<object> wyniki, byte done)
    {
        foreach (var x in wyniki)
        {
            if (x is long ile) { Done(done, 0x11, 0xC5, ile); continue; }
            var z = (ZbiorWynikow)x;
            B(0x81); U16(z.Kolumny.Count);
            foreach (var k in z.Kolumny)
            {
                w.Write(0u); U16(1);
                TypInfo(k);
                BVar(k.Nazwa);
            }
            foreach (var r in z.Wiersze)
            {
                B(0xD1);
                for (int i = 0; i < r.Length; i++) Wartosc(z.Kolumny[i], r[i]);
            }
            Done(done, 0x11, 0xC1, z.Wiersze.Count);
        }
    }

    /// <summary>
    /// Sizes come from the type alone, with only Max and Skala read from the column. A declared
    /// length or precision is therefore not reported as SQL Server would report it.
    /// </summary>
    void TypInfo(Kolumna k)
    {
        switch (k.Typ)
        {
            case TypTds.TinyInt: B(0x26); B(1); break;
            case TypTds.SmallInt: B(0x26); B(2); break;
            case TypTds.Int: B(0x26); B(4); break;
            case TypTds.BigInt: B(0x26); B(8); break;
            case TypTds.Bit: B(0x68); B(1); break;
            case TypTds.Decimal: B(0x6A); B(17); B(38); B(k.Skala); break;
            case TypTds.Float: B(0x6D); B(8); break;
            case TypTds.DateTime: B(0x6F); B(8); break;
            case TypTds.NVarChar: B(0xE7); U16(k.Max ? 0xFFFF : 8000); w.Write(Kolacja); break;
            case TypTds.VarBinary: B(0xA5); U16(k.Max ? 0xFFFF : 8000); break;
        }
    }

    void Wartosc(Kolumna k, object? v)
    {
        if (v == null)
        {
            if (k.Typ is TypTds.NVarChar or TypTds.VarBinary) { if (k.Max) w.Write(ulong.MaxValue); else U16(0xFFFF); }
            else B(0);
            return;
        }
        switch (k.Typ)
        {
            case TypTds.TinyInt: B(1); B(Convert.ToByte(v)); break;
            case TypTds.SmallInt: B(2); w.Write(Convert.ToInt16(v)); break;
            case TypTds.Int: B(4); w.Write(Convert.ToInt32(v)); break;
            case TypTds.BigInt: B(8); w.Write(Convert.ToInt64(v)); break;
            case TypTds.Bit: B(1); B(Convert.ToBoolean(v) ? 1 : 0); break;
            case TypTds.Float: B(8); w.Write(Convert.ToDouble(v)); break;
            case TypTds.Decimal:
                // Math.Round rounds halves to even, so 2.345 at scale 2 gives 2.34 here. SQL
                // Server rounds halves away from zero, giving 2.35.
                var d = Math.Round(Convert.ToDecimal(v), k.Skala);
                var bity = decimal.GetBits(d);
                var mantysa = ((BigInteger)(uint)bity[2] << 64 | (BigInteger)(uint)bity[1] << 32 | (uint)bity[0])
                    * BigInteger.Pow(10, k.Skala - d.Scale);
                var bajty = new byte[16];
                mantysa.TryWriteBytes(bajty, out _, isUnsigned: true);
                B(17); B(d < 0 ? 0 : 1); w.Write(bajty);
                break;
            case TypTds.DateTime:
                var t = v switch { DateTime x => x.Kind == DateTimeKind.Utc ? x.ToLocalTime() : x, DateTimeOffset o => o.LocalDateTime, DateOnly o => o.ToDateTime(TimeOnly.MinValue), _ => Convert.ToDateTime(v) };
                int dni = (t.Date - new DateTime(1900, 1, 1)).Days;
                long t300 = (long)Math.Round(t.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0));
                if (t300 >= 300L * 86400) { dni++; t300 = 0; }
                B(8); w.Write(dni); w.Write((uint)t300);
                break;
            default:
                var b = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                if (!k.Max) { U16(b.Length); w.Write(b); break; }
                w.Write((ulong)b.Length);
                if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                w.Write(0);
                break;
        }
    }
}

/// <summary>During the TLS handshake, carries TLS records inside TDS PRELOGIN packets; afterwards passes
/// bytes straight through.</summary>
sealed class OwijkaTls(Stream wew) : Stream
{
    public bool Uzgadnianie { get; set; } = true;
    int zostalo;

    public override async ValueTask<int> ReadAsync(Memory<byte> bufor, CancellationToken ct = default)
    {
        if (!Uzgadnianie) return await wew.ReadAsync(bufor, ct);
        if (zostalo == 0)
        {
            var nag = new byte[8];
            await wew.ReadExactlyAsync(nag, ct);
            zostalo = BinaryPrimitives.ReadUInt16BigEndian(nag.AsSpan(2)) - 8;
        }
        int n = await wew.ReadAsync(bufor[..Math.Min(bufor.Length, zostalo)], ct);
        zostalo -= n;
        return n;
    }

    public override async ValueTask WriteAsync(ReadOnlyMemory<byte> bufor, CancellationToken ct = default)
    {
        if (!Uzgadnianie) { await wew.WriteAsync(bufor, ct); return; }
        var p = new byte[bufor.Length + 8];
        p[0] = 0x12; p[1] = 1;
        BinaryPrimitives.WriteUInt16BigEndian(p.AsSpan(2), (ushort)p.Length);
        bufor.CopyTo(p.AsMemory(8));
        await wew.WriteAsync(p, ct);
    }

    public override int Read(byte[] bufor, int offset, int ile) => ReadAsync(bufor.AsMemory(offset, ile)).AsTask().GetAwaiter().GetResult();
    public override void Write(byte[] bufor, int offset, int ile) => WriteAsync(bufor.AsMemory(offset, ile)).AsTask().GetAwaiter().GetResult();
    public override Task<int> ReadAsync(byte[] bufor, int offset, int ile, CancellationToken ct) => ReadAsync(bufor.AsMemory(offset, ile), ct).AsTask();
    public override Task WriteAsync(byte[] bufor, int offset, int ile, CancellationToken ct) => WriteAsync(bufor.AsMemory(offset, ile), ct).AsTask();
    public override void Flush() => wew.Flush();
    public override Task FlushAsync(CancellationToken ct) => wew.FlushAsync(ct);
    public override bool CanRead => true;
    public override bool CanWrite => true;
    public override bool CanSeek => false;
    public override long Length => throw new NotSupportedException();
    public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
    public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
    public override void SetLength(long value) => throw new NotSupportedException();
}
