// TdsServer: the stand-in for SQL Server. A small TDS 7.4 server (PRELOGIN, LOGIN7, SQL batch, RPC) for
// Mono's System.Data.SqlClient that runs every batch and stored-procedure call on MariaDB through MySqlConnector.
// It reads the parameter types the shop sends and returns the column types its procedures give back.
// Usage: TdsServer --port 1433 --mysql "Server=127.0.0.1;Port=3316;Database=RBShop;User ID=...;Password=..."
using System.Data.Common;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
int port = int.Parse(args[Array.IndexOf(args, "--port") + 1]);
string mysqlConnStr = args[Array.IndexOf(args, "--mysql") + 1];
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"TdsServer (stand-in for SQL Server) listening on 127.0.0.1:{port}");
while (true)
{
	var client = listener.AcceptTcpClient();
	new Thread(() => new Session(client, mysqlConnStr).Run()) { IsBackground = true }.Start();
}

sealed class Session
{
	static readonly Encoding Uni = Encoding.Unicode, Ansi = Encoding.GetEncoding(936); // Chinese_PRC: code page 936
	static readonly byte[] Coll = { 0x04, 0x08, 0xD0, 0x00, 0x00 };                     // LCID 0x0804, CI_AS, sort id 0
	static readonly DateTime Epoch = new(1900, 1, 1);
	enum Kind : byte { Int, Big, Dt, Str }

	readonly TcpClient tcp;
	readonly NetworkStream ns;
	readonly string connStr;
	readonly MemoryStream o = new();
	readonly BinaryWriter w;
	MySqlConnection db;
	int packetSize = 4096;

	public Session(TcpClient c, string cs)
	{
		tcp = c;
		ns = c.GetStream();
		connStr = cs;
		w = new BinaryWriter(o);
	}

	public void Run()
	{
		try
		{
			tcp.NoDelay = true;
			while (true)
			{
				var (type, status, data) = Read();
				try
				{
					Handle(type, status, data);
				}
				catch (Exception e) when (e is not IOException)
				{
					o.SetLength(0);
					Error(50000, e.Message);
					Done(type == 3 ? (byte)0xFE : (byte)0xFD, 2, 0, 0);
				}
				Send();
			}
		}
		catch (Exception e) when (e is IOException or EndOfStreamException or SocketException) { }
		finally
		{
			db?.Dispose();
			tcp.Close();
		}
	}

	void Handle(byte type, byte status, byte[] data)
	{
		if ((status & 0x08) != 0) Env(18, [], [], false); // RESETCONNECTION: acknowledge; the MariaDB session is kept
		switch (type)
		{
			case 0x12: PreLogin(); break;
			case 0x10: Login(data); break;
			case 0x01:
				int skip = BitConverter.ToInt32(data, 0); // ALL_HEADERS
				Exec(Uni.GetString(data, skip, data.Length - skip), [], false);
				break;
			case 0x03: Rpc(data); break;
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
			if (first)
			{
				type = h[0];
				status = h[1];
			}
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
		db = new MySqlConnection(connStr);
		db.Open();
		Env(1, Uni.GetBytes(db.Database), Uni.GetBytes("master"), true);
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
	// One call a message: a stored procedure by name (run as CALL with its parameters in order)
	// or sp_executesql (the text command, its parameter list, then the parameters).
	void Rpc(byte[] data)
	{
		var r = new BinaryReader(new MemoryStream(data));
		var s = r.BaseStream;
		s.Position = r.ReadInt32(); // ALL_HEADERS
		int n = r.ReadUInt16();
		string proc = n != 0xFFFF ? Uni.GetString(r.ReadBytes(n * 2)) : "#" + r.ReadUInt16(); // by number: 10 is sp_executesql
		r.ReadUInt16(); // option flags
		var ps = new List<(string, object)>();
		while (s.Position < s.Length)
		{
			string name = Uni.GetString(r.ReadBytes(r.ReadByte() * 2));
			r.ReadByte(); // status flags (output parameters are not sent back)
			ps.Add((name, ReadValue(r)));
		}
		string sql;
		if (proc == "#10")
		{
			sql = ps[0].Item2.ToString();
			ps.RemoveRange(0, Math.Min(2, ps.Count));
		}
		else sql = $"CALL `{proc}`({string.Join(", ", ps.Select(p => p.Item1))})";
		Exec(sql, ps, true);
	}

	void Exec(string sql, List<(string, object)> ps, bool rpc)
	{
		long affected;
		try
		{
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
					w.Write((byte)0xD1);
					for (int i = 0; i < kinds.Length; i++) Value(kinds[i], rd.GetValue(i));
					rows++;
				}
				Done(rpc ? (byte)0xFF : (byte)0xFD, 0x11, 0xC1, rows);
			} while (rd.NextResult());
			affected = rd.RecordsAffected;
		}
		catch (MySqlException e)
		{
			// Error numbers and messages are MariaDB's, passed on as they are, where SQL Server
			// would send its own numbers and wording for the same failure.
			Error(e.Number, e.Message);
			Done(rpc ? (byte)0xFE : (byte)0xFD, 2, 0, 0);
			return;
		}
		if (rpc)
		{
			// The return status is always 0 in this stub, unlike SQL Server, which sends the value
			// the procedure returns.
			w.Write((byte)0x79); w.Write(0); // RETURNSTATUS 0
		}
		Done(rpc ? (byte)0xFE : (byte)0xFD, (ushort)(affected >= 0 ? 0x10 : 0), 0, Math.Max(affected, 0));
	}

	// ---- RPC parameter values: Int and BigInt (INTN), DateTime (DATETIMN), VarChar and NVarChar,
	// Text and NText, as Mono's SqlClient sends them ----
	static object ReadValue(BinaryReader r)
	{
		byte t = r.ReadByte();
		switch (t)
		{
			case 0x26 or 0x6F:
				{
					r.ReadByte();
					int n = r.ReadByte();
					if (n == 0) return DBNull.Value;
					if (t == 0x6F) return Epoch.AddDays(r.ReadInt32()).AddTicks((long)Math.Round(r.ReadUInt32() * (TimeSpan.TicksPerSecond / 300.0)));
					return n == 4 ? r.ReadInt32() : r.ReadInt64();
				}
			case 0xE7 or 0xA7:
				{
					r.ReadBytes(7); // max length, collation
					int len = r.ReadUInt16();
					if (len == 0xFFFF) return DBNull.Value;
					var b = r.ReadBytes(len);
					return t == 0xE7 ? Uni.GetString(b) : Ansi.GetString(b);
				}
			case 0x23 or 0x63:
				{
					r.ReadBytes(9); // max length, collation
					int len = r.ReadInt32();
					if (len < 0) return DBNull.Value;
					var b = r.ReadBytes(len);
					return t == 0x63 ? Uni.GetString(b) : Ansi.GetString(b);
				}
			default: throw new NotSupportedException($"parameter type 0x{t:X2} is not supported by the SQL Server stand-in");
		}
	}

	// ---- result sets: int, bigint and datetime columns, everything else as nvarchar(max) ----
	Kind[] ColMeta(IReadOnlyList<DbColumn> cols)
	{
		var kinds = new Kind[cols.Count];
		w.Write((byte)0x81); w.Write((ushort)cols.Count);
		for (int i = 0; i < cols.Count; i++)
		{
			var c = cols[i];
			var t = c.DataType;
			// computed BIGINT values (count(*), max(), ...) go back as int, as SQL Server returns them
			Kind k = t == typeof(int) ? Kind.Int
				: t == typeof(long) ? (string.IsNullOrEmpty(c.BaseTableName) ? Kind.Int : Kind.Big)
				: t == typeof(DateTime) ? Kind.Dt : Kind.Str;
			// Every column is flagged nullable here whatever its definition, where SQL Server
			// reports each column's real nullability.
			w.Write(0); w.Write((ushort)1); // user type, flags: nullable
			switch (k)
			{
				case Kind.Int or Kind.Big: w.Write((byte)0x26); w.Write((byte)(k == Kind.Int ? 4 : 8)); break;
				case Kind.Dt: w.Write((byte)0x6F); w.Write((byte)8); break;
				case Kind.Str: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Coll); break;
			}
			var name = Uni.GetBytes(c.ColumnName);
			w.Write((byte)(name.Length / 2)); w.Write(name);
			kinds[i] = k;
		}
		return kinds;
	}

	void Value(Kind k, object v)
	{
		if (v is DBNull)
		{
			if (k == Kind.Str) w.Write(ulong.MaxValue); else w.Write((byte)0);
			return;
		}
		switch (k)
		{
			case Kind.Int: w.Write((byte)4); w.Write((int)Convert.ToInt64(v)); break;
			case Kind.Big: w.Write((byte)8); w.Write((long)v); break;
			case Kind.Dt:
				var d = (DateTime)v;
				long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
				int days = (d.Date - Epoch).Days;
				if (ticks >= 300L * 86400)
				{
					days++;
					ticks = 0;
				}
				w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
				break;
			default:
				var b = Uni.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
				w.Write((ulong)b.Length);
				if (b.Length > 0)
				{
					w.Write(b.Length); w.Write(b);
				}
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
		var msg = Uni.GetBytes(message);
		w.Write((byte)0xAA); w.Write((ushort)(14 + msg.Length));
		w.Write(number); w.Write((byte)1); w.Write((byte)16); // state, class 16
		w.Write((ushort)(msg.Length / 2)); w.Write(msg);
		w.Write((byte)0); w.Write((byte)0); w.Write(1); // server name, proc name, line number
	}
}
