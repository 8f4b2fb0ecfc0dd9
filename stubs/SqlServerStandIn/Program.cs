// Stand-in for SQL Server, which can't be had here. A small TDS 7.4 server on 127.0.0.1 that runs
// the SQL it receives on SQLite (Microsoft.Data.Sqlite), one file per database in a data folder.
// Every result comes from the SQL received, on the rows written before. The T-SQL that the
// library and the schema send and SQLite lacks is translated (see Translate).
// Usage: SqlServerStandIn <port> <data folder> <folder of the <Database>.sql schema scripts>
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

static class Program
{
    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        Directory.CreateDirectory(args[1]);
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Session session = new Session(client, args[1], args[2]);
            new Thread(session.Run) { IsBackground = true }.Start();
        }
    }
}

class Session
{
    const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, Login7 = 16, PreLogin = 18;
    const ushort DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttn = 0x20;
    const int PacketSize = 4096;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly object CreateLock = new object();

    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly string dataFolder, schemaFolder;
    SqliteConnection db;

    public Session(TcpClient client, string dataFolder, string schemaFolder)
    {
        this.client = client;
        stream = client.GetStream();
        this.dataFolder = dataFolder;
        this.schemaFolder = schemaFolder;
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                byte type;
                byte[] message = ReadMessage(out type);
                if (message == null) break;
                switch (type)
                {
                    case PreLogin: Send(PreLoginReply()); break;
                    case Login7: Send(Login(message)); break;
                    case SqlBatch: Send(Execute(BatchText(message), new List<SqliteParameter>())); break;
                    case Rpc: Send(ExecuteRpc(message)); break;
                    // An attention is acknowledged at once. Each batch runs to completion before
                    // the next message is read, so nothing is cancelled, whereas SQL Server stops
                    // the running batch.
                    case Attention: Send(Done(DoneAttn, 0, 0)); break;
                    default: Send(Error("Unsupported TDS message " + type)); break;
                }
            }
        }
        catch (IOException) { }
        finally
        {
            db?.Dispose();
            client.Close();
        }
    }

    // ---- packets ----

    byte[] ReadMessage(out byte type)
    {
        type = 0;
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        while (true)
        {
            if (!ReadExactly(header)) return null;
            type = header[0];
            byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(body)) return null;
            message.Write(body, 0, body.Length);
            if ((header[1] & 1) == 1) return message.ToArray();
        }
    }

    bool ReadExactly(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
        return true;
    }

    void Send(byte[] message)
    {
        int offset = 0;
        byte packetId = 1;
        do
        {
            int length = Math.Min(PacketSize - 8, message.Length - offset);
            bool last = offset + length == message.Length;
            byte[] packet = new byte[length + 8];
            packet[0] = Reply;
            packet[1] = (byte)(last ? 1 : 0);
            packet[2] = (byte)(packet.Length >> 8);
            packet[3] = (byte)packet.Length;
            packet[6] = packetId++;
            Array.Copy(message, offset, packet, 8, length);
            stream.Write(packet, 0, packet.Length);
            offset += length;
        } while (offset < message.Length);
    }

    static int HeadersLength(byte[] message)
    {
        return BitConverter.ToInt32(message, 0);
    }

    /// <summary>The UTF-16 SQL of a batch, after its headers.</summary>
    static string BatchText(byte[] message)
    {
        int headers = HeadersLength(message);
        return Encoding.Unicode.GetString(message, headers, message.Length - headers);
    }

    // ---- login ----

    static byte[] PreLoginReply()
    {
        // Options: version (6 bytes), encryption NOT_SUP, instance, thread id (empty), MARS off.
        byte[] options = { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF };
        byte[] data = { 16, 0, 0, 0, 0, 0, 2, 0, 0 };
        return options.Concat(data).ToArray();
    }

    byte[] Login(byte[] login)
    {
        string database = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), BitConverter.ToUInt16(login, 70) * 2);
        try
        {
            db = Open(database);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(database + ": " + e.Message);
            return Error(e.Message);
        }
        MemoryStream tokens = new MemoryStream();
        BinaryWriter w = new BinaryWriter(tokens);
        byte[] change = EnvChange(1, BVarChar(database), BVarChar(""));
        w.Write(change);
        w.Write(EnvChange(7, new byte[] { 5 }.Concat(Collation).ToArray(), new byte[] { 0 }));
        byte[] name = BVarChar("SQL Server stand-in");
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + name.Length + 4));
        w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0, 0, 4 });
        w.Write(name);
        w.Write(new byte[] { 16, 0, 0, 0 });
        w.Write(Done(0, 0, 0));
        return tokens.ToArray();
    }

    static byte[] EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        return new byte[] { 0xE3 }.Concat(BitConverter.GetBytes((ushort)(1 + newValue.Length + oldValue.Length)))
            .Concat(new[] { type }).Concat(newValue).Concat(oldValue).ToArray();
    }

    /// <summary>Opens the database's file, creating it from its schema script on first use.</summary>
    SqliteConnection Open(string database)
    {
        string path = Path.Combine(dataFolder, database + ".db");
        lock (CreateLock)
        {
            if (!File.Exists(path))
            {
                // Built in one transaction in a file of its own, which takes the database's name
                // only once the whole script has run.
                string script = File.ReadAllText(Path.Combine(schemaFolder, database + ".sql"));
                File.Delete(path + ".new");
                using (SqliteConnection creating = new SqliteConnection("Data Source=" + path + ".new;Pooling=false"))
                {
                    creating.Open();
                    Run(creating, "begin; create table __procedures (Name text primary key, Parameters text, Body text)", new List<SqliteParameter>());
                    foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                        if (batch.Trim().Length > 0) Statement(creating, batch, new List<SqliteParameter>(), null);
                    Run(creating, "commit", new List<SqliteParameter>());
                }
                File.Move(path + ".new", path);
            }
        }
        SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Mode=ReadWrite");
        connection.Open();
        return connection;
    }

    // ---- execution ----

    byte[] ExecuteRpc(byte[] message)
    {
        int pos = HeadersLength(message);
        ushort nameLength = BitConverter.ToUInt16(message, pos);
        pos += 2;
        if (nameLength == 0xFFFF)
        {
            // Any RPC other than sp_executesql gets an error here, whereas SQL Server runs any
            // stored procedure named in an RPC request.
            if (BitConverter.ToUInt16(message, pos) != 10) return Error("Only sp_executesql is served");
            pos += 2;
        }
        else
        {
            string name = Encoding.Unicode.GetString(message, pos, nameLength * 2);
            pos += nameLength * 2;
            if (!name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) return Error("Only sp_executesql is served");
        }
        pos += 2;
        List<SqliteParameter> parameters = new List<SqliteParameter>();
        while (pos < message.Length)
        {
            string name = Encoding.Unicode.GetString(message, pos + 1, message[pos] * 2);
            pos += 1 + message[pos] * 2 + 1;
            parameters.Add(new SqliteParameter(name, ReadValue(message, ref pos) ?? DBNull.Value));
        }
        // The first two parameters are the statement and the declaration of the others.
        return Execute((string)parameters[0].Value, parameters.Skip(2).ToList());
    }

    static object ReadValue(byte[] m, ref int pos)
    {
        byte type = m[pos++];
        switch (type)
        {
            case 0x26: // INTN
            case 0x68: // BITN
            {
                pos++;
                int length = m[pos++];
                long value = 0;
                for (int i = length - 1; i >= 0; i--) value = value << 8 | m[pos + i];
                if (length == 4) value = (int)value;
                else if (length == 2) value = (short)value;
                pos += length;
                return length == 0 ? null : (object)value;
            }
            case 0xE7: // NVARCHAR
            case 0xEF: // NCHAR
            {
                ushort max = BitConverter.ToUInt16(m, pos);
                pos += 2 + 5;
                if (max != 0xFFFF)
                {
                    ushort length = BitConverter.ToUInt16(m, pos);
                    pos += 2;
                    if (length == 0xFFFF) return null;
                    pos += length;
                    return Encoding.Unicode.GetString(m, pos - length, length);
                }
                ulong total = BitConverter.ToUInt64(m, pos);
                pos += 8;
                if (total == ulong.MaxValue) return null;
                MemoryStream text = new MemoryStream();
                for (int chunk; (chunk = BitConverter.ToInt32(m, pos)) != 0; pos += chunk)
                {
                    pos += 4;
                    text.Write(m, pos, chunk);
                }
                pos += 4;
                return Encoding.Unicode.GetString(text.ToArray());
            }
            default:
                // Parameter types other than the four above raise NotSupportedException here,
                // whereas SQL Server accepts the other types its protocol defines, such as
                // datetime, float or decimal parameters.
                throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not served");
        }
    }

    byte[] Execute(string sql, List<SqliteParameter> parameters)
    {
        if (db == null) return Error("Not logged in");
        MemoryStream tokens = new MemoryStream();
        try
        {
            long affected = Statement(db, sql, parameters, tokens);
            tokens.Write(Done(DoneCount, 0, affected));
        }
        catch (Exception e)
        {
            tokens.Write(Error(e.Message));
        }
        return tokens.ToArray();
    }

    /// <summary>
    /// Runs one batch: create procedure stores it, exec runs a stored one, anything else goes to
    /// SQLite. Result sets are written to tokens; the rows affected are returned.
    /// </summary>
    static long Statement(SqliteConnection connection, string sql, List<SqliteParameter> parameters, MemoryStream tokens)
    {
        Match create = Regex.Match(sql, @"^(?:\s*--[^\n]*\n)*\s*create\s+proc(?:edure)?\s+(?:dbo\.)?(\w+)\s*\(?(.*?)\)?\s+as\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (create.Success)
        {
            Run(connection, "insert into __procedures values (@name, @parameters, @body)", new List<SqliteParameter> {
                new SqliteParameter("@name", create.Groups[1].Value), new SqliteParameter("@parameters", create.Groups[2].Value),
                new SqliteParameter("@body", create.Groups[3].Value) });
            return 0;
        }
        Match exec = Regex.Match(sql, @"^\s*exec(?:ute)?\s+(?:dbo\.)?(\w+)\s*(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (exec.Success)
        {
            SqliteCommand find = new SqliteCommand("select Parameters, Body from __procedures where Name = @name collate nocase", connection);
            find.Parameters.AddWithValue("@name", exec.Groups[1].Value);
            using (SqliteDataReader procedure = find.ExecuteReader())
            {
                if (!procedure.Read()) throw new InvalidOperationException("Could not find stored procedure '" + exec.Groups[1].Value + "'.");
                MatchCollection declared = Regex.Matches(procedure.GetString(0), @"(@\w+)\s+(\w+)");
                MatchCollection given = Regex.Matches(exec.Groups[2].Value, @"N?'((?:[^']|'')*)'|(-?\d+)");
                List<SqliteParameter> arguments = new List<SqliteParameter>();
                for (int i = 0; i < declared.Count && i < given.Count; i++)
                {
                    string value = given[i].Groups[2].Success ? given[i].Groups[2].Value : given[i].Groups[1].Value.Replace("''", "'");
                    arguments.Add(new SqliteParameter(declared[i].Groups[1].Value,
                        declared[i].Groups[2].Value.ToLowerInvariant().Contains("int") ? (object)long.Parse(value) : value));
                }
                string body = Regex.Replace(procedure.GetString(1), @"^\s*begin\b(.*)\bend\s*;?\s*$", "$1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                // A procedure called with exec runs with its result sets dropped, since no token
                // stream is passed. It takes only quoted text or integer literals, matched by
                // position. SQL Server returns the result sets a procedure selects and also
                // accepts variables, named arguments and other literals.
                return Run(connection, Translate(body), arguments);
            }
        }
        return Run(connection, Translate(sql), parameters, tokens);
    }

    static long Run(SqliteConnection connection, string sql, List<SqliteParameter> parameters, MemoryStream tokens = null)
    {
        using SqliteCommand command = new SqliteCommand(sql, connection);
        foreach (SqliteParameter p in parameters)
            command.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
        using SqliteDataReader reader = command.ExecuteReader();
        do
        {
            if (reader.FieldCount > 0 && tokens != null) WriteResult(reader, tokens);
            else while (reader.Read()) { }
        } while (reader.NextResult());
        return Math.Max(0, reader.RecordsAffected);
    }

    // ---- results ----

    enum Column { Int, Bit, Text }

    static void WriteResult(SqliteDataReader reader, MemoryStream tokens)
    {
        List<object[]> rows = new List<object[]>();
        Column[] types = new Column[reader.FieldCount];
        while (reader.Read())
        {
            object[] row = new object[reader.FieldCount];
            reader.GetValues(row);
            if (rows.Count == 0)
                for (int i = 0; i < types.Length; i++) types[i] = TypeOf(reader.GetDataTypeName(i));
            rows.Add(row);
        }
        if (rows.Count == 0)
            for (int i = 0; i < types.Length; i++) types[i] = TypeOf(DeclaredType(reader, i));
        BinaryWriter w = new BinaryWriter(tokens);
        w.Write((byte)0x81);
        w.Write((ushort)types.Length);
        for (int i = 0; i < types.Length; i++)
        {
            w.Write(0);
            w.Write((ushort)(types[i] == Column.Text ? 1 : 9)); // nullable; updatable unknown
            if (types[i] == Column.Int) w.Write(new byte[] { 0x26, 4 });
            else if (types[i] == Column.Bit) w.Write(new byte[] { 0x68, 1 });
            else
            {
                w.Write((byte)0xE7);
                w.Write((ushort)8000);
                w.Write(Collation);
            }
            w.Write(BVarChar(reader.GetName(i)));
        }
        foreach (object[] row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                object value = row[i] is DBNull ? null : row[i];
                if (types[i] == Column.Int)
                {
                    long number;
                    if (value != null && long.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), out number))
                    {
                        w.Write((byte)4);
                        // Every integer column goes out as a 4-byte int, so a value beyond int
                        // range keeps only its low 32 bits. SQL Server sends bigint columns as
                        // 8-byte values.
                        w.Write((int)number);
                    }
                    else w.Write((byte)0);
                }
                else if (types[i] == Column.Bit)
                {
                    bool? bit = value is long l ? l != 0
                        : value is string s && bool.TryParse(s, out bool b) ? b
                        : value is string n && long.TryParse(n, out long ln) ? ln != 0 : (bool?)null;
                    if (bit.HasValue)
                    {
                        w.Write((byte)1);
                        w.Write((byte)(bit.Value ? 1 : 0));
                    }
                    else w.Write((byte)0);
                }
                else if (value == null) w.Write((ushort)0xFFFF);
                else
                {
                    byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                    // Text longer than 8000 bytes is cut to its first 8000 bytes, whereas SQL
                    // Server sends an nvarchar(max) value whole.
                    w.Write((ushort)Math.Min(text.Length, 8000));
                    w.Write(text, 0, Math.Min(text.Length, 8000));
                }
            }
        }
        w.Write(Done(DoneCount | DoneMore, 0xC1, rows.Count));
    }

    static string DeclaredType(SqliteDataReader reader, int i)
    {
        try { return reader.GetDataTypeName(i); }
        catch (InvalidOperationException) { return "text"; }
    }

    static Column TypeOf(string declared)
    {
        declared = declared.ToLowerInvariant();
        return declared.Contains("bit") ? Column.Bit : declared.Contains("int") ? Column.Int : Column.Text;
    }

    static byte[] Done(ushort status, ushort command, long count)
    {
        return new byte[] { 0xFD }.Concat(BitConverter.GetBytes(status)).Concat(BitConverter.GetBytes(command))
            .Concat(BitConverter.GetBytes(count)).ToArray();
    }

    static byte[] Error(string message)
    {
        byte[] text = Encoding.Unicode.GetBytes(message);
        byte[] server = BVarChar("stand-in");
        MemoryStream token = new MemoryStream();
        BinaryWriter w = new BinaryWriter(token);
        w.Write((byte)0xAA);
        w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + server.Length + 1 + 4));
        // Every error carries number 50000, state 1 and severity 16 whatever its cause, whereas
        // SQL Server reports the number and severity of the actual error.
        w.Write(50000);
        w.Write((byte)1);
        w.Write((byte)16);
        w.Write((ushort)message.Length);
        w.Write(text);
        w.Write(server);
        w.Write((byte)0);
        w.Write(1);
        w.Write(Done(DoneError, 0, 0));
        return token.ToArray();
    }

    static byte[] BVarChar(string text)
    {
        return new[] { (byte)text.Length }.Concat(Encoding.Unicode.GetBytes(text)).ToArray();
    }

    // ---- T-SQL to SQLite ----

    /// <summary>
    /// Translates what SQLite lacks, outside string literals only: N'..' literals, (max) sizes,
    /// convert(smalldatetime, 'dd/MM/yyyy', 103), and select top N (as a limit at the end of
    /// the select or of its parenthesised subquery).
    /// </summary>
    static string Translate(string sql)
    {
        sql = ReplaceOutsideLiterals(sql, new Regex(@"(?<![\w@])N'", RegexOptions.IgnoreCase), m => "'");
        sql = ReplaceOutsideLiterals(sql, new Regex(@"\(\s*max\s*\)", RegexOptions.IgnoreCase), m => "");
        sql = ReplaceOutsideLiterals(sql, new Regex(@"\bconvert\s*\(\s*smalldatetime\s*,\s*'(\d{1,2})/(\d{1,2})/(\d{4})'\s*,\s*103\s*\)", RegexOptions.IgnoreCase),
            m => string.Format("'{0}-{1:D2}-{2:D2} 00:00:00'", m.Groups[3].Value, int.Parse(m.Groups[2].Value), int.Parse(m.Groups[1].Value)));
        Regex top = new Regex(@"\bselect\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
        for (Match m = FirstOutsideLiterals(sql, top); m != null; m = FirstOutsideLiterals(sql, top))
        {
            bool[] literal = LiteralMask(sql);
            int end = m.Index + m.Length, depth = 0;
            for (; end < sql.Length; end++)
            {
                if (literal[end]) continue;
                if (sql[end] == '(') depth++;
                else if (sql[end] == ')' && depth-- == 0) break;
                else if (sql[end] == ';' && depth == 0) break;
            }
            sql = sql.Substring(0, m.Index) + "select " + sql.Substring(m.Index + m.Length, end - m.Index - m.Length)
                + " limit " + m.Groups[1].Value + sql.Substring(end);
        }
        return sql;
    }

    static bool[] LiteralMask(string sql)
    {
        bool[] mask = new bool[sql.Length];
        bool inside = false;
        for (int i = 0; i < sql.Length; i++)
        {
            if (sql[i] == '\'')
            {
                if (inside && i + 1 < sql.Length && sql[i + 1] == '\'') { mask[i] = mask[i + 1] = true; i++; continue; }
                mask[i] = true;
                inside = !inside;
                continue;
            }
            mask[i] = inside;
        }
        return mask;
    }

    static Match FirstOutsideLiterals(string sql, Regex regex)
    {
        bool[] literal = LiteralMask(sql);
        for (Match m = regex.Match(sql); m.Success; m = m.NextMatch())
            if (!literal[m.Index]) return m;
        return null;
    }

    static string ReplaceOutsideLiterals(string sql, Regex regex, MatchEvaluator evaluator)
    {
        bool[] literal = LiteralMask(sql);
        return regex.Replace(sql, m => literal[m.Index] ? m.Value : evaluator(m));
    }
}
