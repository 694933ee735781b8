// Stand-in for Microsoft SQL Server: listens on 127.0.0.1 (port 1433 unless told otherwise), speaks as much
// TDS 7.4 as System.Data.SqlClient needs (PRELOGIN, LOGIN7, SQL batches, RPC sp_executesql, transaction
// manager requests, attention), rewrites each T-SQL statement by rule (TSqlRewriter.cs) and runs it on
// PostgreSQL through Npgsql, in the database named by the connection string's Initial Catalog.
// Settings: --port N (or SQLSTANDIN_PORT), --pg "Npgsql connection string without Database"
// (or SQLSTANDIN_PG), --login user:password (or SQLSTANDIN_LOGIN).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static string PgBase = "Host=127.0.0.1;Port=5432;Username=fendevel;Password=fendevel";
        public static string Login = "sa:sa";

        public static int Main(string[] args)
        {
            int port = 1433;
            string env = Environment.GetEnvironmentVariable("SQLSTANDIN_PORT");
            if (!string.IsNullOrEmpty(env)) port = int.Parse(env);
            PgBase = Environment.GetEnvironmentVariable("SQLSTANDIN_PG") ?? PgBase;
            Login = Environment.GetEnvironmentVariable("SQLSTANDIN_LOGIN") ?? Login;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--pg") PgBase = args[i + 1];
                else if (args[i] == "--login") Login = args[i + 1];
            }
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            AppContext.SetSwitch("Npgsql.EnableSqlRewriting", false);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                Task.Run(() =>
                {
                    using (client)
                    using (var s = new TdsSession(client.GetStream()))
                    {
                        try { s.Run(); }
                        catch (EndOfStreamException) { }
                        catch (IOException) { }
                        catch (Exception ex) { Console.WriteLine("session: " + ex); }
                    }
                });
            }
        }
    }

    /// <summary>Writes TDS tokens into a buffer and sends them as packets of type 0x04.</summary>
    public sealed class TokenWriter
    {
        readonly MemoryStream buf = new MemoryStream();
        public void B(int b) { buf.WriteByte((byte)b); }
        public void U16(int v) { B(v); B(v >> 8); }
        public void U32(uint v) { U16((int)(v & 0xFFFF)); U16((int)(v >> 16)); }
        public void I32(int v) { U32((uint)v); }
        public void U64(ulong v) { U32((uint)v); U32((uint)(v >> 32)); }
        public void Bytes(byte[] b) { buf.Write(b, 0, b.Length); }
        public void BVarChar(string s) { s = s ?? ""; if (s.Length > 255) s = s.Substring(0, 255); B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { s = s ?? ""; if (s.Length > 4000) s = s.Substring(0, 4000); U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public long Length { get { return buf.Length; } }

        /// <summary>
        /// Packets always carry at most 4096 bytes and leave the SPID bytes of the header at zero,
        /// and no packet-size ENVCHANGE is sent at login, whereas SQL Server fills in the session
        /// id and uses the packet size agreed at login.
        /// </summary>
        public void Flush(Stream s, int packetSize = 4096)
        {
            byte[] data = buf.ToArray();
            buf.SetLength(0);
            int off = 0, id = 1;
            do
            {
                int n = Math.Min(packetSize - 8, data.Length - off);
                var p = new byte[n + 8];
                p[0] = 0x04;
                p[1] = (byte)(off + n >= data.Length ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
                p[6] = (byte)(id++);
                Buffer.BlockCopy(data, off, p, 8, n);
                s.Write(p, 0, p.Length);
                off += n;
            } while (off < data.Length);
            s.Flush();
        }
    }

    /// <summary>One client connection: reads messages, answers with tokens.</summary>
    public sealed partial class TdsSession : IDisposable
    {
        // Chinese_PRC_CI_AS (LCID 0x0804, code page 936): varchar parameters arrive in GBK.
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        public const ushort DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10, DONE_ATTN = 0x20;
        readonly Stream net;
        readonly TokenWriter w = new TokenWriter();
        Executor exec;

        public TdsSession(Stream s) { net = s; }
        public void Dispose() { if (exec != null) exec.Dispose(); }

        byte[] ReadExact(int n)
        {
            var b = new byte[n];
            int off = 0;
            while (off < n)
            {
                int r = net.Read(b, off, n - off);
                if (r <= 0) throw new EndOfStreamException();
                off += r;
            }
            return b;
        }

        /// <summary>Reads one message (all packets up to end-of-message).</summary>
        byte[] ReadMessage(out int type)
        {
            var ms = new MemoryStream();
            type = 0;
            while (true)
            {
                byte[] h = ReadExact(8);
                type = h[0];
                int len = (h[2] << 8) | h[3];
                byte[] body = ReadExact(len - 8);
                ms.Write(body, 0, body.Length);
                if ((h[1] & 1) != 0) break;
            }
            return ms.ToArray();
        }

        public void Run()
        {
            while (true)
            {
                int type;
                byte[] msg = ReadMessage(out type);
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: if (!Login7(msg)) { w.Flush(net); return; } break;
                    case 0x01: Batch(msg); break;
                    case 0x03: Rpc(msg); break;
                    case 0x0E: TransactionManager(msg); break;
                    // Attention gets only a DONE with DONE_ATTN: messages are handled one after
                    // another, so no request is still running to stop, whereas SQL Server cancels
                    // the request in progress.
                    case 0x06: Done(DONE_ATTN, 0, 0); break;
                    default: Error(50000, "Unsupported TDS message type 0x" + type.ToString("X2")); Done(DONE_ERROR, 0, 0); break;
                }
                w.Flush(net);
            }
        }

        /// <summary>
        /// Encryption is always reported as not supported, so no TLS handshake follows, whereas SQL
        /// Server can negotiate TLS at this step.
        /// </summary>
        void PreLogin()
        {
            // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS
            byte[][] opts = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                w.B(i); w.B(off >> 8); w.B(off); w.B(opts[i].Length >> 8); w.B(opts[i].Length);
                off += opts[i].Length;
            }
            w.B(0xFF);
            foreach (var o in opts) w.Bytes(o);
        }

        static string LoginString(byte[] m, int at, bool password = false)
        {
            int off = m[at] | (m[at + 1] << 8), len = (m[at + 2] | (m[at + 3] << 8)) * 2;
            if (off + len > m.Length) return "";
            var b = new byte[len];
            Buffer.BlockCopy(m, off, b, 0, len);
            if (password)
                for (int i = 0; i < b.Length; i++) { int x = b[i] ^ 0xA5; b[i] = (byte)(((x & 0x0F) << 4) | (x >> 4)); }
            return Encoding.Unicode.GetString(b);
        }

        bool Login7(byte[] m)
        {
            string user = LoginString(m, 40), pwd = LoginString(m, 44, true), db = LoginString(m, 68);
            // Only the one configured user:password pair is accepted, compared as a single joined
            // string, unlike SQL Server, which checks the login against its server logins.
            if (user + ":" + pwd != Program.Login)
            {
                Error(18456, "Login failed for user '" + user + "'.", 14);
                Done(DONE_ERROR, 0, 0);
                return false;
            }
            // An empty Initial Catalog falls back to a fixed database name rather than to the
            // login's default database as on SQL Server.
            if (db.Length == 0) db = "fendevel";
            try { exec = new Executor(db); }
            catch (Exception ex)
            {
                Error(4060, "Cannot open database \"" + db + "\" requested by the login. The login failed. (" + ex.Message + ")", 11);
                Done(DONE_ERROR, 0, 0);
                return false;
            }
            // ENVCHANGE database
            var dbBytes = Encoding.Unicode.GetBytes(db);
            w.B(0xE3); w.U16(1 + 1 + dbBytes.Length + 1 + 6); w.B(1); w.BVarChar(db); w.BVarChar("master");
            // ENVCHANGE SQL collation (the client needs it for parameterised commands)
            w.B(0xE3); w.U16(1 + 1 + Collation.Length + 1); w.B(7); w.B(Collation.Length); w.Bytes(Collation); w.B(0);
            // LOGINACK: interface 1, TDS 7.4, program name, version 15.0.2000
            string prog = "Microsoft SQL Server";
            // LOGINACK always claims TDS 7.4 and version 15.0.2000 whatever TDS version the client
            // asked for, while SQL Server answers with the version it negotiates.
            w.B(0xAD); w.U16(1 + 4 + 1 + prog.Length * 2 + 4); w.B(1);
            w.B(0x74); w.B(0x00); w.B(0x00); w.B(0x04);
            w.BVarChar(prog); w.B(15); w.B(0); w.B(0x07); w.B(0xD0);
            Done(0, 0, 0);
            return true;
        }

        public void Done(ushort status, ushort curCmd, long rows, int token = 0xFD)
        {
            w.B(token); w.U16(status); w.U16(curCmd); w.U64((ulong)rows);
        }

        public void Error(int number, string msg, int cls = 16, int line = 1)
        {
            string server = "127.0.0.1";
            int len = 4 + 1 + 1 + 2 + Math.Min(msg.Length, 4000) * 2 + 1 + server.Length * 2 + 1 + 4;
            w.B(0xAA); w.U16(len); w.I32(number); w.B(1); w.B(cls);
            w.UsVarChar(msg); w.BVarChar(server); w.BVarChar(""); w.I32(line);
        }

        static int SkipAllHeaders(byte[] m)
        {
            if (m.Length < 4) return 0;
            int total = BitConverter.ToInt32(m, 0);
            return total >= 4 && total <= m.Length ? total : 0;
        }

        void Batch(byte[] m)
        {
            int off = SkipAllHeaders(m);
            string sql = Encoding.Unicode.GetString(m, off, m.Length - off);
            exec.Run(this, w, sql, new List<Param>(), false);
        }

        void TransactionManager(byte[] m)
        {
            int off = SkipAllHeaders(m);
            int req = m[off] | (m[off + 1] << 8);
            try
            {
                if (req == 5) // TM_BEGIN_XACT
                {
                    int iso = off + 2 < m.Length ? m[off + 2] : 0;
                    long id = exec.Begin(iso);
                    w.B(0xE3); w.U16(1 + 1 + 8 + 1); w.B(8); w.B(8); w.U64((ulong)id); w.B(0);
                }
                else if (req == 7 || req == 8) // TM_COMMIT_XACT / TM_ROLLBACK_XACT
                {
                    long id = exec.End(req == 7);
                    w.B(0xE3); w.U16(1 + 1 + 1 + 8); w.B(req == 7 ? 9 : 10); w.B(0); w.B(8); w.U64((ulong)id);
                }
                else if (req == 9) { } // TM_SAVE_XACT: savepoints are kept per statement already
                Done(0, 0, 0);
            }
            catch (Exception ex)
            {
                Error(3902, ex.Message);
                Done(DONE_ERROR, 0, 0);
            }
        }

        // ---------------- RPC ----------------
        sealed class Reader
        {
            public readonly byte[] M; public int P;
            public Reader(byte[] m, int p) { M = m; P = p; }
            public int B() { return M[P++]; }
            public int U16() { int v = M[P] | (M[P + 1] << 8); P += 2; return v; }
            public uint U32() { uint v = BitConverter.ToUInt32(M, P); P += 4; return v; }
            public ulong U64() { ulong v = BitConverter.ToUInt64(M, P); P += 8; return v; }
            public byte[] Take(int n) { var b = new byte[n]; Buffer.BlockCopy(M, P, b, 0, n); P += n; return b; }
            public string BVarChar() { int n = B(); string s = Encoding.Unicode.GetString(M, P, n * 2); P += n * 2; return s; }
            public bool End { get { return P >= M.Length; } }
        }

        void Rpc(byte[] m)
        {
            var r = new Reader(m, SkipAllHeaders(m));
            int nameLen = r.U16();
            string proc;
            if (nameLen == 0xFFFF) { int id = r.U16(); proc = id == 10 ? "sp_executesql" : "#" + id; }
            else { proc = Encoding.Unicode.GetString(r.Take(nameLen * 2)); }
            r.U16(); // option flags
            var ps = new List<Param>();
            try
            {
                // Reading stops at a batch separator (0xFF or 0x80), so only the first RPC of a
                // message is executed, whereas SQL Server runs each RPC in the message.
                while (!r.End && r.M[r.P] != 0xFF && r.M[r.P] != 0x80)
                {
                    var p = new Param { Name = r.BVarChar() };
                    r.B(); // status flags
                    ReadValue(r, p);
                    ps.Add(p);
                }
            }
            catch (Exception ex)
            {
                Error(8016, "Malformed RPC parameters: " + ex.Message);
                Done(DONE_ERROR, 0, 0, 0xFE);
                return;
            }
            // Only sp_executesql is run; any other procedure name gets error 2812, whereas SQL
            // Server would execute the stored procedure it names.
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || ps.Count == 0)
            {
                Error(2812, "Could not find stored procedure '" + proc + "'.");
                Done(DONE_ERROR, 0, 0, 0xFE);
                return;
            }
            string sql = Convert.ToString(ps[0].Value);
            var named = ps.Count > 2 ? ps.GetRange(2, ps.Count - 2) : new List<Param>();
            // values may come without names: then they follow the declaration list in order
            if (ps.Count > 1 && named.Exists(p => string.IsNullOrEmpty(p.Name)))
            {
                string[] decl = Convert.ToString(ps[1].Value).Split(',');
                int k = 0;
                foreach (var d in decl)
                {
                    string nm = d.Trim().Split(' ')[0];
                    if (nm.StartsWith("@") && k < named.Count && string.IsNullOrEmpty(named[k].Name)) named[k].Name = nm;
                    if (nm.StartsWith("@")) k++;
                }
            }
            exec.Run(this, w, sql, named, true);
        }

        static readonly DateTime Base1900 = new DateTime(1900, 1, 1), Base0001 = new DateTime(1, 1, 1);

        static byte[] ReadPlp(Reader r)
        {
            ulong total = r.U64();
            if (total == 0xFFFFFFFFFFFFFFFF) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int n = (int)r.U32();
                if (n == 0) break;
                ms.Write(r.M, r.P, n); r.P += n;
            }
            return ms.ToArray();
        }

        static Encoding CollationEncoding(byte[] coll)
        {
            int lcid = (coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16));
            // Only these three collation groups are mapped; any other LCID decodes varchar bytes
            // as code page 1252, whereas SQL Server uses the code page that belongs to each
            // collation.
            if (lcid == 0x0804 || lcid == 0x1004) return Encoding.GetEncoding("GB18030");
            if (lcid == 0x0404 || lcid == 0x0C04 || lcid == 0x1404) return Encoding.GetEncoding(950);
            return Encoding.GetEncoding(1252);
        }

        static void ReadValue(Reader r, Param p)
        {
            int t = r.B();
            p.TdsType = t;
            switch (t)
            {
                // fixed-length types
                case 0x30: p.Value = (long)r.B(); p.Kind = PKind.Int; return;
                case 0x32: p.Value = r.B() != 0; p.Kind = PKind.Bit; return;
                case 0x34: p.Value = (long)(short)r.U16(); p.Kind = PKind.Int; return;
                case 0x38: p.Value = (long)(int)r.U32(); p.Kind = PKind.Int; return;
                case 0x7F: p.Value = (long)r.U64(); p.Kind = PKind.Int; return;
                case 0x3B: p.Value = (double)BitConverter.ToSingle(r.Take(4), 0); p.Kind = PKind.Float; return;
                case 0x3E: p.Value = BitConverter.ToDouble(r.Take(8), 0); p.Kind = PKind.Float; return;
                case 0x3D: p.Value = DateTimeFrom(r.Take(8)); p.Kind = PKind.DateTime; return;
                case 0x3A: { int days = r.U16(), mins = r.U16(); p.Value = Base1900.AddDays(days).AddMinutes(mins); p.Kind = PKind.DateTime; return; }
                case 0x3C: p.Value = MoneyFrom(r.Take(8)); p.Kind = PKind.Decimal; return;
                case 0x7A: p.Value = (decimal)(int)r.U32() / 10000m; p.Kind = PKind.Decimal; return;
                // variable-length with one length byte
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                    {
                        r.B();
                        int n = r.B();
                        if (n == 0) { p.Value = null; p.Kind = t == 0x26 ? PKind.Int : t == 0x68 ? PKind.Bit : t == 0x6D ? PKind.Float : t == 0x6F ? PKind.DateTime : t == 0x24 ? PKind.Guid : PKind.Decimal; return; }
                        byte[] b = r.Take(n);
                        if (t == 0x26) { p.Kind = PKind.Int; p.Value = n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b, 0) : n == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0); p.Value = Convert.ToInt64(p.Value); }
                        else if (t == 0x68) { p.Kind = PKind.Bit; p.Value = b[0] != 0; }
                        else if (t == 0x6D) { p.Kind = PKind.Float; p.Value = n == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0); }
                        else if (t == 0x6E) { p.Kind = PKind.Decimal; p.Value = n == 4 ? (decimal)BitConverter.ToInt32(b, 0) / 10000m : MoneyFrom(b); }
                        else if (t == 0x6F) { p.Kind = PKind.DateTime; p.Value = n == 4 ? Base1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2)) : DateTimeFrom(b); }
                        else { p.Kind = PKind.Guid; p.Value = new Guid(b); }
                        return;
                    }
                case 0x6A: case 0x6C: // DECIMALN / NUMERICN
                    {
                        r.B(); r.B(); int scale = r.B();
                        int n = r.B();
                        p.Kind = PKind.Decimal;
                        if (n == 0) { p.Value = null; return; }
                        int sign = r.B();
                        byte[] mag = r.Take(n - 1);
                        var big = new System.Numerics.BigInteger(mag, isUnsigned: true, isBigEndian: false);
                        if (sign == 0) big = -big;
                        p.Value = (decimal)big / (decimal)System.Numerics.BigInteger.Pow(10, scale);
                        p.Value = decimal.Round((decimal)p.Value, scale);
                        return;
                    }
                case 0x28: // DATEN
                    {
                        int n = r.B(); p.Kind = PKind.Date;
                        if (n == 0) { p.Value = null; return; }
                        byte[] b = r.Take(3);
                        p.Value = Base0001.AddDays(b[0] | (b[1] << 8) | (b[2] << 16));
                        return;
                    }
                case 0x29: case 0x2A: case 0x2B: // TIMEN, DATETIME2N, DATETIMEOFFSETN
                    {
                        int scale = r.B();
                        int n = r.B();
                        p.Kind = t == 0x29 ? PKind.Time : PKind.DateTime;
                        if (n == 0) { p.Value = null; return; }
                        byte[] b = r.Take(n);
                        int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        ulong units = 0;
                        for (int i = tl - 1; i >= 0; i--) units = (units << 8) | b[i];
                        long ticks = (long)(units * (ulong)Math.Pow(10, 7 - scale));
                        if (t == 0x29) { p.Value = new TimeSpan(ticks); return; }
                        int days = b[tl] | (b[tl + 1] << 8) | (b[tl + 2] << 16);
                        var dt = Base0001.AddDays(days).AddTicks(ticks);
                        // The offset is added into the DateTime and is not kept, whereas SQL
                        // Server keeps a datetimeoffset value together with its offset.
                        if (t == 0x2B) dt = dt.AddMinutes((short)(b[tl + 3] | (b[tl + 4] << 8)));
                        p.Value = dt;
                        return;
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: // (N)VARCHAR / (N)CHAR
                    {
                        int max = r.U16();
                        byte[] coll = r.Take(5);
                        bool uni = t == 0xE7 || t == 0xEF;
                        byte[] data;
                        if (max == 0xFFFF) data = ReadPlp(r);
                        else { int n = r.U16(); data = n == 0xFFFF ? null : r.Take(n); }
                        p.Kind = PKind.String;
                        p.Value = data == null ? null : uni ? Encoding.Unicode.GetString(data) : CollationEncoding(coll).GetString(data);
                        return;
                    }
                case 0xA5: case 0xAD: // VARBINARY / BINARY
                    {
                        int max = r.U16();
                        byte[] data;
                        if (max == 0xFFFF) data = ReadPlp(r);
                        else { int n = r.U16(); data = n == 0xFFFF ? null : r.Take(n); }
                        p.Kind = PKind.Binary; p.Value = data;
                        return;
                    }
                case 0x23: case 0x63: case 0x22: // TEXT / NTEXT / IMAGE
                    {
                        r.U32();
                        byte[] coll = t == 0x22 ? null : r.Take(5);
                        uint n = r.U32();
                        byte[] data = n == 0xFFFFFFFF ? null : r.Take((int)n);
                        if (t == 0x22) { p.Kind = PKind.Binary; p.Value = data; return; }
                        p.Kind = PKind.String;
                        p.Value = data == null ? null : t == 0x63 ? Encoding.Unicode.GetString(data) : CollationEncoding(coll).GetString(data);
                        return;
                    }
                default:
                    // Types not handled above, such as xml, sql_variant or table-valued
                    // parameters, end up as error 8016 in Rpc, though SQL Server accepts them as
                    // parameters.
                    throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
            }
        }

        static DateTime DateTimeFrom(byte[] b)
        {
            int days = BitConverter.ToInt32(b, 0);
            uint ticks = BitConverter.ToUInt32(b, 4);
            return Base1900.AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
        }

        static decimal MoneyFrom(byte[] b)
        {
            long v = ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
            return v / 10000m;
        }
    }

    public enum PKind { String, Int, Bit, Decimal, Float, DateTime, Date, Time, Binary, Guid }

    public sealed class Param
    {
        public string Name;
        public int TdsType;
        public PKind Kind;
        public object Value;
    }
}
