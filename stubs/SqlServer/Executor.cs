// Part of the SQL Server stand-in: runs the rewritten statements of one connection on PostgreSQL and
// writes their results as TDS tokens (COLMETADATA/ROW/DONE/ERROR). Inside a client transaction every
// statement runs under a savepoint, so a failed one leaves the transaction usable, as on SQL Server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    public sealed class Executor : IDisposable
    {
        readonly NpgsqlConnection pg;
        bool inTx;
        long txId;
        TdsSession session;
        TokenWriter w;
        bool rpc;

        public Executor(string db)
        {
            pg = new NpgsqlConnection(Program.PgBase + ";Database=" + db.ToLowerInvariant() + ";Include Error Detail=true");
            pg.Open();
        }

        public void Dispose() { pg.Dispose(); }

        void Raw(string sql) { using (var c = new NpgsqlCommand(sql, pg)) c.ExecuteNonQuery(); }

        public long Begin(int iso)
        {
            // SQL Server nests BEGIN TRANSACTION and counts the levels in @@TRANCOUNT; here a
            // second begin on one connection throws instead.
            if (inTx) throw new InvalidOperationException("A transaction is already open on this connection.");
            // PostgreSQL runs READ UNCOMMITTED as READ COMMITTED, so code 1 gives none of the
            // dirty reads SQL Server allows there; any code but 1, 3, 4 and 5 gives READ
            // COMMITTED.
            string level = iso == 1 ? "READ UNCOMMITTED" : iso == 3 ? "REPEATABLE READ" : iso == 4 ? "SERIALIZABLE" : iso == 5 ? "REPEATABLE READ" : "READ COMMITTED";
            Raw("BEGIN ISOLATION LEVEL " + level);
            inTx = true;
            return ++txId;
        }

        public long End(bool commit)
        {
            if (!inTx) throw new InvalidOperationException("The " + (commit ? "COMMIT" : "ROLLBACK") + " TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            inTx = false;
            Raw(commit ? "COMMIT" : "ROLLBACK");
            return txId;
        }

        public void Run(TdsSession s, TokenWriter tw, string sql, List<Param> ps, bool isRpc)
        {
            session = s; w = tw; rpc = isRpc;
            bool ok;
            try
            {
                var stmts = TSqlRewriter.Parse(sql);
                ok = RunList(stmts, ps);
            }
            catch (TSqlException ex)
            {
                session.Error(ex.Number, ex.Message, 15);
                ok = false;
            }
            if (isRpc)
            {
                w.B(0x79); w.I32(ok ? 0 : -6);
                session.Done(ok ? (ushort)0 : TdsSession.DONE_ERROR, 0, 0, 0xFE);
            }
            else session.Done(ok ? (ushort)0 : TdsSession.DONE_ERROR, 0, 0);
        }

        bool RunList(List<Stmt> list, List<Param> ps)
        {
            foreach (var st in list)
                if (!RunStmt(st, ps)) return false;
            return true;
        }

        void DoneOne(ushort status, int curCmd, long rows)
        {
            session.Done((ushort)(status | TdsSession.DONE_MORE), (ushort)curCmd, rows, rpc ? 0xFF : 0xFD);
        }

        bool RunStmt(Stmt st, List<Param> ps)
        {
            switch (st.Kind)
            {
                case SK.Noop: return true;
                case SK.Block: return RunList(st.Body, ps);
                case SK.Unsupported:
                    session.Error(50000, "Statement not supported by the SQL Server stand-in: " + st.Original);
                    DoneOne(TdsSession.DONE_ERROR, 0, 0);
                    return false;
                case SK.BeginTran:
                    { long id = Begin(2); w.B(0xE3); w.U16(1 + 1 + 8 + 1); w.B(8); w.B(8); w.U64((ulong)id); w.B(0); DoneOne(0, 0xD4, 0); return true; }
                case SK.Commit: case SK.Rollback:
                    // A COMMIT or ROLLBACK with no open transaction is reported as 3902 either
                    // way, where SQL Server reports the ROLLBACK case as 3903.
                    try
                    {
                        long id = End(st.Kind == SK.Commit);
                        w.B(0xE3); w.U16(1 + 1 + 1 + 8); w.B(st.Kind == SK.Commit ? 9 : 10); w.B(0); w.B(8); w.U64((ulong)id);
                        DoneOne(0, 0xD5, 0); return true;
                    }
                    catch (InvalidOperationException ex) { session.Error(3902, ex.Message); DoneOne(TdsSession.DONE_ERROR, 0, 0); return false; }
                case SK.If:
                    {
                        object v;
                        if (!Exec(st.Cond, ps, true, out v)) return false;
                        bool b = v is bool ? (bool)v : v != null && v != DBNull.Value && Convert.ToDecimal(v) != 0;
                        if (b) return RunStmt(st.Then, ps);
                        return st.Else == null || RunStmt(st.Else, ps);
                    }
                default:
                    { object v; return Exec(st, ps, false, out v); }
            }
        }

        /// <summary>Runs one statement; text, date and bit parameters go as 'unknown' so PostgreSQL types them from
        /// their use, as SQL Server converts implicitly; where it cannot, the statement is tried again with typed parameters.</summary>
        bool Exec(Stmt st, List<Param> ps, bool scalar, out object scalarValue)
        {
            scalarValue = null;
            var values = new List<Param>();
            foreach (var nm in st.ParamNames)
            {
                var p = ps.Find(x => string.Equals(x.Name, nm, StringComparison.OrdinalIgnoreCase));
                if (p == null)
                {
                    session.Error(137, "Must declare the scalar variable \"" + nm + "\".", 15);
                    DoneOne(TdsSession.DONE_ERROR, 0, 0);
                    return false;
                }
                values.Add(p);
            }
            for (int attempt = 0; ; attempt++)
            {
                bool typed = attempt > 0;
                if (inTx) Raw("SAVEPOINT tsql_stmt");
                try
                {
                    using (var cmd = new NpgsqlCommand(st.Sql, pg))
                    {
                        foreach (var p in values) cmd.Parameters.Add(ToPg(p, typed));
                        if (scalar) scalarValue = cmd.ExecuteScalar();
                        else
                        {
                            using (var r = cmd.ExecuteReader())
                            {
                                do
                                {
                                    if (r.FieldCount > 0) WriteResult(r, st.CurCmd == 0 ? 0xC1 : st.CurCmd);
                                } while (r.NextResult());
                                if (r.FieldCount == 0)
                                {
                                    int n = r.RecordsAffected;
                                    DoneOne(n >= 0 && st.CurCmd != 0 ? TdsSession.DONE_COUNT : (ushort)0, st.CurCmd, Math.Max(n, 0));
                                }
                            }
                        }
                    }
                    if (inTx) Raw("RELEASE SAVEPOINT tsql_stmt");
                    return true;
                }
                catch (PostgresException ex)
                {
                    if (inTx) Raw("ROLLBACK TO SAVEPOINT tsql_stmt");
                    if (!typed && (ex.SqlState == "42P18" || ex.SqlState == "42725" || ex.SqlState == "42804") && values.Count > 0) continue;
                    Console.WriteLine("error " + ex.SqlState + ": " + ex.MessageText + "\n  T-SQL: " + st.Original + "\n  PG: " + st.Sql);
                    // The text sent is PostgreSQL's message and detail, not SQL Server's wording;
                    // only the mapped number follows SQL Server.
                    session.Error(MapError(ex.SqlState), ex.MessageText + (ex.Detail != null ? " (" + ex.Detail + ")" : ""));
                    DoneOne(TdsSession.DONE_ERROR, st.CurCmd, 0);
                    return false;
                }
            }
        }

        static int MapError(string state)
        {
            // PostgreSQL states not listed all come as 50000, so for those errors a caller can
            // match no other SQL Server error number.
            switch (state)
            {
                case "42P01": return 208;   // invalid object name
                case "42703": return 207;   // invalid column name
                case "23505": return 2627;  // unique / primary key violation
                case "23502": return 515;   // cannot insert null
                case "23503": return 547;   // constraint conflict
                case "22012": return 8134;  // divide by zero
                case "42601": return 102;   // incorrect syntax
                case "42883": return 195;   // not a recognized function
                case "22P02": case "22007": case "22008": return 245; // conversion failed
                case "22001": return 8152;  // string or binary data would be truncated
                case "22003": return 8115;  // arithmetic overflow
                case "40001": case "40P01": return 1205; // deadlock victim
                default: return 50000;
            }
        }

        static string Lit(Param p)
        {
            switch (p.Kind)
            {
                case PKind.Bit: return (bool)p.Value ? "1" : "0";
                case PKind.DateTime: // a midnight value reads as the bare date, so it also compares right with 'yyyy-MM-dd' texts
                    var dt = (DateTime)p.Value;
                    return dt.ToString(dt.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case PKind.Date: return ((DateTime)p.Value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                default: return Convert.ToString(p.Value, CultureInfo.InvariantCulture);
            }
        }

        static NpgsqlParameter ToPg(Param p, bool typed)
        {
            var np = new NpgsqlParameter();
            if (p.Value == null) { np.Value = DBNull.Value; np.NpgsqlDbType = typed ? TypeOf(p.Kind) : NpgsqlDbType.Unknown; return np; }
            if (p.Kind == PKind.Binary) { np.NpgsqlDbType = NpgsqlDbType.Bytea; np.Value = p.Value; return np; }
            bool number = p.Kind == PKind.Int || p.Kind == PKind.Decimal || p.Kind == PKind.Float;
            if (!typed && !number) { np.NpgsqlDbType = NpgsqlDbType.Unknown; np.Value = Lit(p); return np; }
            np.NpgsqlDbType = TypeOf(p.Kind);
            np.Value = p.Kind == PKind.Bit ? ((bool)p.Value ? 1 : 0) : p.Kind == PKind.Int ? (object)Convert.ToInt64(p.Value) : p.Value;
            if (p.Kind == PKind.Int && (long)np.Value >= int.MinValue && (long)np.Value <= int.MaxValue) { np.NpgsqlDbType = NpgsqlDbType.Integer; np.Value = (int)(long)np.Value; }
            return np;
        }

        static NpgsqlDbType TypeOf(PKind k)
        {
            switch (k)
            {
                case PKind.Int: return NpgsqlDbType.Bigint;
                case PKind.Bit: return NpgsqlDbType.Integer;
                case PKind.Decimal: return NpgsqlDbType.Numeric;
                case PKind.Float: return NpgsqlDbType.Double;
                case PKind.DateTime: return NpgsqlDbType.Timestamp;
                case PKind.Date: return NpgsqlDbType.Date;
                case PKind.Time: return NpgsqlDbType.Time;
                case PKind.Guid: return NpgsqlDbType.Uuid;
                case PKind.Binary: return NpgsqlDbType.Bytea;
                default: return NpgsqlDbType.Text;
            }
        }

        // ---------------- results ----------------
        enum CT { Int2, Int4, Int8, Dec, F4, F8, Bit, DT, Str, Bin, Guid }

        void WriteResult(NpgsqlDataReader r, int curCmd)
        {
            int n = r.FieldCount;
            var rows = new List<object[]>();
            while (r.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                rows.Add(row);
            }
            var schema = r.GetColumnSchema();
            var types = new CT[n];
            var scale = new int[n];
            var big = new bool[n];
            for (int i = 0; i < n; i++)
            {
                Type ft = r.GetFieldType(i);
                CT t = ft == typeof(short) ? CT.Int2 : ft == typeof(int) ? CT.Int4 : ft == typeof(long) ? CT.Int8 : ft == typeof(decimal) ? CT.Dec
                    : ft == typeof(float) ? CT.F4 : ft == typeof(double) ? CT.F8 : ft == typeof(bool) ? CT.Bit
                    : ft == typeof(DateTime) || ft == typeof(DateTimeOffset) ? CT.DT : ft == typeof(byte[]) ? CT.Bin : ft == typeof(Guid) ? CT.Guid : CT.Str;
                if (t == CT.Int8) // SQL Server's count(*) and sum(int) give int: bigint goes as int while the values fit
                {
                    bool fits = true;
                    foreach (var row in rows) if (row[i] != null && ((long)row[i] > int.MaxValue || (long)row[i] < int.MinValue)) fits = false;
                    if (fits) t = CT.Int4;
                }
                if (t == CT.Dec)
                {
                    int? sc = schema[i].NumericScale;
                    // Unlike SQL Server, where a decimal column always has a declared scale, a
                    // numeric column with none here takes the largest scale among its values,
                    // capped at 10: values 1.5 and 2.125 give 3, and every value is then sent at
                    // scale 3.
                    if (sc.HasValue && sc.Value >= 0 && schema[i].NumericPrecision.HasValue && schema[i].NumericPrecision.Value > 0) scale[i] = Math.Min(sc.Value, 38);
                    else foreach (var row in rows) if (row[i] != null) scale[i] = Math.Max(scale[i], Math.Min((int)((decimal)row[i]).Scale, 10));
                }
                if (t == CT.Str || t == CT.Bin)
                    foreach (var row in rows)
                    {
                        if (row[i] == null) continue;
                        if (t == CT.Str) row[i] = ToText(row[i]);
                        int len = t == CT.Str ? ((string)row[i]).Length * 2 : ((byte[])row[i]).Length;
                        if (len > 8000) big[i] = true;
                    }
                types[i] = t;
            }
            // COLMETADATA
            w.B(0x81); w.U16(n);
            for (int i = 0; i < n; i++)
            {
                w.U32(0); w.U16(0x0009);
                switch (types[i])
                {
                    case CT.Int2: w.B(0x26); w.B(2); break;
                    case CT.Int4: w.B(0x26); w.B(4); break;
                    case CT.Int8: w.B(0x26); w.B(8); break;
                    case CT.Dec: w.B(0x6A); w.B(17); w.B(38); w.B(scale[i]); break;
                    case CT.F4: w.B(0x6D); w.B(4); break;
                    case CT.F8: w.B(0x6D); w.B(8); break;
                    case CT.Bit: w.B(0x68); w.B(1); break;
                    // Date, timestamp and timestamptz columns all get this one date-time
                    // description, with values rounded to 1/300 second, where SQL Server keeps
                    // date, datetime2 and datetimeoffset apart; time columns arrive as TimeSpan
                    // and go as text.
                    case CT.DT: w.B(0x6F); w.B(8); break;
                    case CT.Guid: w.B(0x24); w.B(16); break;
                    case CT.Bin: w.B(0xA5); w.U16(big[i] ? 0xFFFF : 8000); break;
                    // Every text column gets one description with an 8000-byte limit, or an
                    // unlimited one once any value passes 4000 characters, whatever its PostgreSQL
                    // type, where SQL Server describes a column by its declared type and length;
                    // arrays, joined by commas, and TimeSpan values also reach here as text.
                    default: w.B(0xE7); w.U16(big[i] ? 0xFFFF : 8000); w.Bytes(TdsSession.Collation); break;
                }
                string name = r.GetName(i);
                w.BVarChar(name == "?column?" ? "" : name);
            }
            foreach (var row in rows)
            {
                w.B(0xD1);
                for (int i = 0; i < n; i++) WriteValue(types[i], scale[i], big[i], row[i]);
            }
            DoneOne(TdsSession.DONE_COUNT, curCmd, rows.Count);
        }

        static string ToText(object v)
        {
            if (v is TimeSpan) return ((TimeSpan)v).ToString("c", CultureInfo.InvariantCulture);
            if (v is Array && !(v is byte[]))
            {
                var sb = new StringBuilder();
                foreach (var e in (Array)v) { if (sb.Length > 0) sb.Append(','); sb.Append(Convert.ToString(e, CultureInfo.InvariantCulture)); }
                return sb.ToString();
            }
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        void WriteValue(CT t, int scale, bool big, object v)
        {
            switch (t)
            {
                case CT.Int2: if (v == null) w.B(0); else { w.B(2); w.U16((short)v); } return;
                case CT.Int4: if (v == null) w.B(0); else { w.B(4); w.I32(Convert.ToInt32(v)); } return;
                case CT.Int8: if (v == null) w.B(0); else { w.B(8); w.U64((ulong)(long)v); } return;
                case CT.F4: if (v == null) w.B(0); else { w.B(4); w.Bytes(BitConverter.GetBytes((float)v)); } return;
                case CT.F8: if (v == null) w.B(0); else { w.B(8); w.Bytes(BitConverter.GetBytes((double)v)); } return;
                case CT.Bit: if (v == null) w.B(0); else { w.B(1); w.B((bool)v ? 1 : 0); } return;
                case CT.Guid: if (v == null) w.B(0); else { w.B(16); w.Bytes(((Guid)v).ToByteArray()); } return;
                case CT.Dec:
                    {
                        if (v == null) { w.B(0); return; }
                        decimal d = decimal.Round((decimal)v, scale);
                        int[] bits = decimal.GetBits(d);
                        int cs = (bits[3] >> 16) & 0xFF;
                        var mag = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
                        mag *= BigInteger.Pow(10, scale - cs);
                        w.B(17); w.B(d < 0 ? 0 : 1);
                        var b = mag.ToByteArray(isUnsigned: true, isBigEndian: false);
                        var m16 = new byte[16];
                        Buffer.BlockCopy(b, 0, m16, 0, Math.Min(16, b.Length));
                        w.Bytes(m16);
                        return;
                    }
                case CT.DT:
                    {
                        if (v == null) { w.B(0); return; }
                        // UTC DateTimes and DateTimeOffsets are shifted to this machine's local
                        // time and lose their zone, where SQL Server's datetimeoffset keeps the
                        // offset.
                        DateTime dt = v is DateTimeOffset ? ((DateTimeOffset)v).LocalDateTime : ((DateTime)v).Kind == DateTimeKind.Utc ? ((DateTime)v).ToLocalTime() : (DateTime)v;
                        int days = (int)Math.Floor((dt.Date - Base1900).TotalDays);
                        long ticks = (long)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
                        if (ticks >= 25920000) { days++; ticks = 0; }
                        w.B(8); w.I32(days); w.U32((uint)ticks);
                        return;
                    }
                case CT.Bin:
                    {
                        var b = (byte[])v;
                        if (big) { WritePlp(b); return; }
                        if (b == null) w.U16(0xFFFF); else { w.U16(b.Length); w.Bytes(b); }
                        return;
                    }
                default:
                    {
                        byte[] b = v == null ? null : Encoding.Unicode.GetBytes((string)v);
                        if (big) { WritePlp(b); return; }
                        if (b == null) w.U16(0xFFFF); else { w.U16(b.Length); w.Bytes(b); }
                        return;
                    }
            }
        }

        void WritePlp(byte[] b)
        {
            if (b == null) { w.U64(0xFFFFFFFFFFFFFFFF); return; }
            w.U64((ulong)b.Length);
            if (b.Length > 0) { w.U32((uint)b.Length); w.Bytes(b); }
            w.U32(0);
        }
    }
}
