// TdsServer: the stand-in for SQL Server. A small TDS 7.4 server (PRELOGIN, LOGIN7, SQL batch, RPC) for
// Mono's System.Data.SqlClient that runs every batch and stored-procedure call on MariaDB through MySqlConnector.
// Usage: TdsServer [--port 1433] [--mysql "Server=127.0.0.1;Port=3306;Database=RBShop;User ID=root;Password=..."] [--verbose]
// or the environment variables TDS_PORT, TDS_MYSQL, TDS_VERBOSE=1.
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using MySqlConnector;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
string Opt(string name, string env)
{
    int i = Array.IndexOf(args, name);
    return i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(env);
}
int port = int.Parse(Opt("--port", "TDS_PORT") ?? "1433");
string my = Opt("--mysql", "TDS_MYSQL") ?? "Server=127.0.0.1;Port=3306;Database=RBShop;User ID=root";
if (my.IndexOf("ZeroDateTime", StringComparison.OrdinalIgnoreCase) < 0) my = my.TrimEnd(';') + ";ConvertZeroDateTime=true";
Session.Verbose = args.Contains("--verbose") || Environment.GetEnvironmentVariable("TDS_VERBOSE") == "1";
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"TdsServer (stand-in for SQL Server) listening on 127.0.0.1:{port}");
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new Session(client, my).Run()) { IsBackground = true }.Start();
}

sealed class Session
{
    public static bool Verbose;
    static readonly Encoding Uni = Encoding.Unicode, Ansi = Encoding.GetEncoding(936); // Chinese_PRC: code page 936
    static readonly byte[] Coll = { 0x04, 0x08, 0xD0, 0x00, 0x00 };                     // LCID 0x0804, CI_AS, sort id 0
    static readonly DateTime Epoch = new(1900, 1, 1), MinDate = new(1753, 1, 1);
    enum K : byte { Int, Big, Bit, F4, F8, Dec, Dt, Str, Bin }

    readonly TcpClient tcp;
    readonly NetworkStream ns;
    readonly string connStr;
    readonly MemoryStream o = new();
    readonly BinaryWriter w;
    MySqlConnection db;
    int packetSize = 4096;

    public Session(TcpClient c, string cs) { tcp = c; ns = c.GetStream(); connStr = cs; w = new BinaryWriter(o); }

    public void Run()
    {
        try
        {
            tcp.NoDelay = true;
            while (true)
            {
                var (type, status, data) = Read();
                try { Handle(type, status, data); }
                catch (Exception e) when (e is not IOException)
                {
                    o.SetLength(0);
                    Error(50000, e.Message);
                    Done(type == 3 ? (byte)0xFE : (byte)0xFD, 2, 0, 0);
                }
                Send();
            }
        }
        catch (Exception e) when (e is IOException or EndOfStreamException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { db?.Dispose(); tcp.Close(); }
    }

    void Handle(byte type, byte status, byte[] data)
    {
        var r = new BinaryReader(new MemoryStream(data));
        if ((status & 0x18) != 0) Env(18, [], [], false); // RESETCONNECTION: acknowledge; the MariaDB session is kept
        switch (type)
        {
            case 0x12: PreLogin(); break;
            case 0x10: Login(data); break;
            case 0x01:
                int skip = r.ReadInt32(); // ALL_HEADERS
                Exec(Uni.GetString(data, skip, data.Length - skip), [], false, false);
                break;
            case 0x03: Rpc(r, data); break;
            case 0x06: Done(0xFD, 0x20, 0, 0); break; // attention: the request already finished
            default: throw new NotSupportedException($"TDS message type {type} is not supported by the SQL Server stand-in");
        }
    }

    // ---- packets ----
    (byte, byte, byte[]) Read()
    {
        var ms = new MemoryStream();
        var h = new byte[8];
        byte type = 0, status = 0;
        for (bool first = true; ; first = false)
        {
            ns.ReadExactly(h);
            if (first) { type = h[0]; status = h[1]; }
            var p = new byte[(h[2] << 8 | h[3]) - 8];
            ns.ReadExactly(p);
            ms.Write(p);
            if ((h[1] & 1) != 0) return (type, status, ms.ToArray());
        }
    }

    void Send()
    {
        var buf = o.GetBuffer();
        int len = (int)o.Length, pos = 0, max = packetSize - 8;
        byte id = 1;
        do
        {
            int n = Math.Min(max, len - pos);
            var p = new byte[n + 8];
            p[0] = 4; p[1] = (byte)(pos + n == len ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = id++;
            Buffer.BlockCopy(buf, pos, p, 8, n);
            ns.Write(p);
            pos += n;
        } while (pos < len);
        o.SetLength(0);
    }

    // ---- login ----
    void PreLogin()
    {
        // VERSION 11.0.3128, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT = 0, MARS = off
        (byte tok, byte[] val)[] opts = { (0, new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (4, new byte[] { 0 }) };
        int off = opts.Length * 5 + 1;
        foreach (var (tok, val) in opts)
        {
            w.Write(tok); w.Write((byte)(off >> 8)); w.Write((byte)off); w.Write((byte)0); w.Write((byte)val.Length);
            off += val.Length;
        }
        w.Write((byte)0xFF);
        foreach (var (_, val) in opts) w.Write(val);
    }

    void Login(byte[] d)
    {
        int size = Math.Clamp(BitConverter.ToInt32(d, 8), 512, 32767);
        string dbName = Uni.GetString(d, BitConverter.ToUInt16(d, 68), BitConverter.ToUInt16(d, 70) * 2);
        db = new MySqlConnection(connStr);
        db.Open();
        if (dbName != "" && !dbName.Equals(db.Database, StringComparison.OrdinalIgnoreCase))
            try { db.ChangeDatabase(dbName); } catch (MySqlException) { }
        Env(1, Uni.GetBytes(db.Database ?? dbName), Uni.GetBytes("master"), true);
        Env(7, Coll, [], false);
        Env(2, Uni.GetBytes("us_english"), [], true);
        var prog = Uni.GetBytes("Microsoft SQL Server");
        w.Write((byte)0xAD); w.Write((ushort)(10 + prog.Length));
        w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 4 }); // TDS 7.4
        w.Write((byte)(prog.Length / 2)); w.Write(prog); w.Write(new byte[] { 11, 0, 0x0C, 0x38 });
        Env(4, Uni.GetBytes(size.ToString()), Uni.GetBytes("4096"), true);
        Done(0xFD, 0, 0, 0);
        packetSize = size;
    }

    // ---- requests ----
    void Rpc(BinaryReader r, byte[] data)
    {
        var s = r.BaseStream;
        s.Position = r.ReadInt32(); // ALL_HEADERS
        while (true)
        {
            int n = r.ReadUInt16();
            string proc = n != 0xFFFF ? Uni.GetString(r.ReadBytes(n * 2)) : "#" + r.ReadUInt16();
            if (proc == "#10") proc = "sp_executesql";
            r.ReadUInt16(); // option flags
            var ps = new List<(string, object)>();
            while (s.Position < s.Length && data[s.Position] is not (0xFF or 0xFE or 0x80)) // batch flags end an RPC
            {
                string name = Uni.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte(); // status flags (output parameters are not sent back)
                if (!name.StartsWith('@')) name = "@" + (name == "" ? "p" + ps.Count : name);
                ps.Add((name, ReadValue(r)));
            }
            bool more = s.Position < s.Length;
            if (more) r.ReadByte();
            string sql;
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                sql = ps[0].Item2.ToString();
                ps.RemoveRange(0, Math.Min(2, ps.Count));
            }
            else if (proc.StartsWith('#')) throw new NotSupportedException($"RPC procedure id {proc[1..]} is not supported by the SQL Server stand-in");
            else sql = $"CALL `{proc.Split('.')[^1].Trim('[', ']')}`({string.Join(", ", ps.Select(p => p.Item1))})";
            Exec(sql, ps, true, more);
            if (!more) return;
        }
    }

    void Exec(string sql, List<(string, object)> ps, bool rpc, bool more)
    {
        if (Verbose) Console.Error.WriteLine($"[{tcp.Client.RemoteEndPoint}] {sql}" + string.Concat(ps.Select(p => $" {p.Item1}={p.Item2}")));
        long affected;
        try
        {
            if (db.State != ConnectionState.Open) { db.Close(); db.Open(); }
            using var cmd = new MySqlCommand(sql, db);
            foreach (var (name, val) in ps) cmd.Parameters.AddWithValue(name, val);
            using var rd = cmd.ExecuteReader();
            do
            {
                if (rd.FieldCount == 0) continue;
                var kinds = ColMeta(rd.GetColumnSchema());
                long rows = 0;
                while (rd.Read())
                {
                    long mark = o.Length;
                    try
                    {
                        w.Write((byte)0xD1);
                        for (int i = 0; i < kinds.Length; i++) Value(kinds[i].k, kinds[i].scale, rd.GetValue(i));
                    }
                    catch { o.SetLength(mark); throw; }
                    rows++;
                }
                Done(rpc ? (byte)0xFF : (byte)0xFD, 0x11, 0xC1, rows);
            } while (rd.NextResult());
            affected = rd.RecordsAffected;
        }
        catch (Exception e)
        {
            if (Verbose) Console.Error.WriteLine("  error: " + e.Message);
            Error(e is MySqlException m && m.Number > 0 ? m.Number : 50000, e.Message);
            Done(rpc ? (byte)0xFE : (byte)0xFD, (ushort)(2 | (more ? 1 : 0)), 0, 0);
            return;
        }
        if (rpc) { w.Write((byte)0x79); w.Write(0); } // RETURNSTATUS 0
        Done(rpc ? (byte)0xFE : (byte)0xFD, (ushort)((affected >= 0 ? 0x10 : 0) | (more ? 1 : 0)), 0, Math.Max(affected, 0));
    }

    // ---- RPC parameter values ----
    static object ReadValue(BinaryReader r)
    {
        byte t = r.ReadByte();
        switch (t)
        {
            case 0x1F: return DBNull.Value;
            case 0x30: return r.ReadByte();
            case 0x32: return r.ReadByte() != 0;
            case 0x34: return r.ReadInt16();
            case 0x38: return r.ReadInt32();
            case 0x7F: return r.ReadInt64();
            case 0x3B: return r.ReadSingle();
            case 0x3E: return r.ReadDouble();
            case 0x3A or 0x3D: return DateTimeValue(r, t == 0x3A ? 4 : 8);
            case 0x7A or 0x3C: return Money(r, t == 0x7A ? 4 : 8);
            case 0x26 or 0x68 or 0x6D or 0x6E or 0x6F or 0x24:
                {
                    r.ReadByte();
                    int n = r.ReadByte();
                    if (n == 0) return DBNull.Value;
                    return t switch
                    {
                        0x26 => n switch { 1 => r.ReadByte(), 2 => r.ReadInt16(), 4 => r.ReadInt32(), _ => r.ReadInt64() },
                        0x68 => r.ReadByte() != 0,
                        0x6D => n == 4 ? r.ReadSingle() : r.ReadDouble(),
                        0x6E => Money(r, n),
                        0x6F => DateTimeValue(r, n),
                        _ => new Guid(r.ReadBytes(16)).ToString(),
                    };
                }
            case 0x6A or 0x6C:
                {
                    r.ReadByte(); r.ReadByte();
                    byte scale = r.ReadByte();
                    int n = r.ReadByte();
                    if (n == 0) return DBNull.Value;
                    bool neg = r.ReadByte() == 0;
                    var mag = new BigInteger(r.ReadBytes(n - 1), isUnsigned: true);
                    var v = (decimal)mag / (decimal)BigInteger.Pow(10, scale);
                    return neg ? -v : v;
                }
            case 0x28 or 0x29 or 0x2A or 0x2B:
                {
                    int scale = t == 0x28 ? 0 : r.ReadByte();
                    int n = r.ReadByte();
                    if (n == 0) return DBNull.Value;
                    long time = 0;
                    if (t != 0x28)
                    {
                        int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        for (int i = 0; i < tl; i++) time |= (long)r.ReadByte() << (8 * i);
                        time *= (long)Math.Pow(10, 7 - scale);
                    }
                    if (t == 0x29) return new TimeSpan(time);
                    int days = r.ReadByte() | r.ReadByte() << 8 | r.ReadByte() << 16;
                    var dt = new DateTime(days * TimeSpan.TicksPerDay + time);
                    return t == 0x2B ? new DateTimeOffset(dt, TimeSpan.Zero).ToOffset(TimeSpan.FromMinutes(r.ReadInt16())).DateTime : dt;
                }
            case 0xE7 or 0xEF or 0xA7 or 0xAF or 0xA5 or 0xAD:
                {
                    int max = r.ReadUInt16();
                    if (t is not (0xA5 or 0xAD)) r.ReadBytes(5); // collation
                    byte[] b = max == 0xFFFF ? Plp(r) : r.ReadUInt16() is var len && len == 0xFFFF ? null : r.ReadBytes(len);
                    return b == null ? DBNull.Value : t is 0xE7 or 0xEF ? Uni.GetString(b) : t is 0xA7 or 0xAF ? Ansi.GetString(b) : b;
                }
            case 0x23 or 0x63 or 0x22:
                {
                    r.ReadInt32();
                    if (t != 0x22) r.ReadBytes(5);
                    int len = r.ReadInt32();
                    if (len < 0) return DBNull.Value;
                    var b = r.ReadBytes(len);
                    return t == 0x23 ? Ansi.GetString(b) : t == 0x63 ? Uni.GetString(b) : b;
                }
            default: throw new NotSupportedException($"parameter type 0x{t:X2} is not supported by the SQL Server stand-in");
        }
    }

    static byte[] Plp(BinaryReader r)
    {
        if (r.ReadUInt64() == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (int n; (n = r.ReadInt32()) != 0;) ms.Write(r.ReadBytes(n));
        return ms.ToArray();
    }

    static DateTime DateTimeValue(BinaryReader r, int n) => n == 4
        ? Epoch.AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16())
        : Epoch.AddDays(r.ReadInt32()).AddTicks((long)Math.Round(r.ReadUInt32() * (TimeSpan.TicksPerSecond / 300.0)));

    static decimal Money(BinaryReader r, int n) =>
        (n == 4 ? r.ReadInt32() : (long)r.ReadInt32() << 32 | r.ReadUInt32()) / 10000m;

    // ---- result sets ----
    (K k, int scale)[] ColMeta(IReadOnlyList<DbColumn> cols)
    {
        var kinds = new (K, int)[cols.Count];
        w.Write((byte)0x81); w.Write((ushort)cols.Count);
        for (int i = 0; i < cols.Count; i++)
        {
            var c = cols[i];
            var t = c.DataType;
            // computed BIGINT values (count(*), last_insert_id(), ...) go back as int, as SQL Server returns them
            K k = t == typeof(int) || t == typeof(short) || t == typeof(ushort) || t == typeof(byte) || t == typeof(sbyte) ? K.Int
                : t == typeof(long) || t == typeof(ulong) ? (string.IsNullOrEmpty(c.BaseTableName) ? K.Int : K.Big)
                : t == typeof(uint) ? K.Big : t == typeof(bool) ? K.Bit : t == typeof(float) ? K.F4 : t == typeof(double) ? K.F8
                : t == typeof(decimal) ? K.Dec : t == typeof(DateTime) || t == typeof(DateTimeOffset) || t == typeof(MySqlDateTime) ? K.Dt
                : t == typeof(byte[]) ? K.Bin : K.Str;
            w.Write(0); w.Write((ushort)1); // user type, flags: nullable
            int scale = 0;
            switch (k)
            {
                case K.Int or K.Big: w.Write((byte)0x26); w.Write((byte)(k == K.Int ? 4 : 8)); break;
                case K.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case K.F4 or K.F8: w.Write((byte)0x6D); w.Write((byte)(k == K.F4 ? 4 : 8)); break;
                case K.Dt: w.Write((byte)0x6F); w.Write((byte)8); break;
                case K.Str: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Coll); break;
                case K.Bin: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
                case K.Dec:
                    int prec = Math.Clamp(c.NumericPrecision ?? 38, 1, 38);
                    scale = Math.Clamp(c.NumericScale ?? 0, 0, Math.Min(prec, 28));
                    w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)prec); w.Write((byte)scale);
                    break;
            }
            var name = Uni.GetBytes(c.ColumnName.Length > 128 ? c.ColumnName[..128] : c.ColumnName);
            w.Write((byte)(name.Length / 2)); w.Write(name);
            kinds[i] = (k, scale);
        }
        return kinds;
    }

    void Value(K k, int scale, object v)
    {
        if (v is DBNull || v is MySqlDateTime { IsValidDateTime: false })
        {
            if (k is K.Str or K.Bin) w.Write(ulong.MaxValue); else w.Write((byte)0);
            return;
        }
        switch (k)
        {
            case K.Int: w.Write((byte)4); w.Write(unchecked((int)(v is ulong u ? (long)u : Convert.ToInt64(v)))); break;
            case K.Big: w.Write((byte)8); w.Write(v is ulong ul ? (long)ul : Convert.ToInt64(v)); break;
            case K.Bit: w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v) ? 1 : 0)); break;
            case K.F4: w.Write((byte)4); w.Write(Convert.ToSingle(v)); break;
            case K.F8: w.Write((byte)8); w.Write(Convert.ToDouble(v)); break;
            case K.Dt:
                var d = v is MySqlDateTime md ? md.GetDateTime() : v is DateTimeOffset dto ? dto.DateTime : (DateTime)v;
                if (d < MinDate) d = MinDate;
                long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                int days = (d.Date - Epoch).Days;
                if (ticks >= 300L * 86400) { days++; ticks = 0; }
                w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
                break;
            case K.Dec:
                var m = Math.Round(Convert.ToDecimal(v), scale);
                int[] bits = decimal.GetBits(m);
                var mag = new BigInteger(new decimal(bits[0], bits[1], bits[2], false, 0)) * BigInteger.Pow(10, scale - (bits[3] >> 16 & 0xFF));
                var bytes = new byte[16];
                mag.TryWriteBytes(bytes, out _, isUnsigned: true);
                w.Write((byte)17); w.Write((byte)(m < 0 ? 0 : 1)); w.Write(bytes);
                break;
            default:
                var b = k == K.Bin ? (byte[])v : Uni.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                w.Write((ulong)b.Length);
                if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                w.Write(0);
                break;
        }
    }

    // ---- tokens ----
    void Done(byte token, ushort status, ushort curCmd, long count)
    {
        w.Write(token); w.Write(status); w.Write(curCmd); w.Write(count);
    }

    void Env(byte type, byte[] now, byte[] old, bool chars)
    {
        w.Write((byte)0xE3); w.Write((ushort)(3 + now.Length + old.Length)); w.Write(type);
        w.Write((byte)(chars ? now.Length / 2 : now.Length)); w.Write(now);
        w.Write((byte)(chars ? old.Length / 2 : old.Length)); w.Write(old);
    }

    void Error(int number, string message)
    {
        var msg = Uni.GetBytes(message.Length > 4000 ? message[..4000] : message);
        w.Write((byte)0xAA); w.Write((ushort)(14 + msg.Length));
        w.Write(number); w.Write((byte)1); w.Write((byte)16); // state, class 16
        w.Write((ushort)(msg.Length / 2)); w.Write(msg);
        w.Write((byte)0); w.Write((byte)0); w.Write(1); // server name, proc name, line number
    }
}
