// Stand-in for Microsoft SQL Server, used for running the site on Linux.
// A client session on one MariaDB connection. A batch, an sp_executesql call or a stored procedure is run statement by
// statement: the control flow of T-SQL (IF/ELSE, BEGIN/END, DECLARE, SET, SELECT @v =, RETURN) is followed here, while
// every statement, condition and expression is evaluated by MariaDB. Procedures (CREATE PROCEDURE) are kept as T-SQL
// text in the table tds_procedures of their database.
using System.Globalization;
using MySqlConnector;

class Var
{
    public Ty Ty;
    public object V;
}

class TsqlError(int n, string m) : Exception(m)
{
    public int N = n;
}

class Session : IDisposable
{
    /// <summary>
    /// MariaDB error numbers are mapped to the SQL Server numbers for the same conditions; a number
    /// not listed reaches the client unchanged as a MariaDB number, which SQL Server would never
    /// send.
    /// </summary>
    static readonly Dictionary<int, int> Numbers = new()
    {
        [1062] = 2627, [1146] = 208, [1054] = 207, [1064] = 102, [1452] = 547, [1451] = 547, [1048] = 515, [1406] = 8152, [1366] = 245,
    };
    static readonly bool Trace = Environment.GetEnvironmentVariable("TDS_TRACE") == "1";   // print each MariaDB statement
    readonly MySqlConnection my;
    public Dictionary<string, Var> Vars = new(StringComparer.OrdinalIgnoreCase);
    public bool InTx, NoCount;
    public long RowCount;
    W w;
    bool inProc;
    int? ret;
    string text, last;

    public Session(string cs, string db)
    {
        my = new MySqlConnection(cs + ";Database=" + db + ";AllowUserVariables=true;ConvertZeroDateTime=true;DefaultCommandTimeout=0");
        my.Open();
    }

    public void Dispose() => my.Dispose();

    public void Reset()
    {
        if (InTx) Raw("rollback");
        InTx = NoCount = false;
    }

    public void Raw(string sql)
    {
        using var c = new MySqlCommand(sql, my);
        c.ExecuteNonQuery();
    }

    static List<Stmt> Parse(string sql)
    {
        int i = 0;
        return Sql.Block(Sql.Tokenize(sql), ref i, false);
    }

    public void Batch(W w, string sql) => Run(w, sql, new(StringComparer.OrdinalIgnoreCase), false, () => Parse(sql));

    public int? Run(W w, string sql, Dictionary<string, Var> vars, bool inProc) => Run(w, sql, vars, inProc, () => Parse(sql));

    /// <summary>Runs statements; returns the RETURN status, or null after an error (sent as an ERROR token).</summary>
    int? Run(W w, string text, Dictionary<string, Var> vars, bool inProc, Func<List<Stmt>> body)
    {
        (this.w, this.text, Vars, this.inProc, ret) = (w, text, vars, inProc, null);
        // The first error ends the whole batch or procedure, while SQL Server continues with the
        // next statement after many statement-level errors such as a key violation.
        try
        {
            foreach (var s in body())
            {
                if (!Exec(s)) break;
            }
            return ret ?? 0;
        }
        catch (MySqlException e) { Error(Numbers.GetValueOrDefault(e.Number, e.Number), e.Message); }
        catch (TsqlError e) { Error(e.N, e.Message); }
        catch (Exception e) { Error(50000, e.Message); }
        return null;
    }

    void Error(int n, string msg)
    {
        Console.Error.WriteLine("error " + n + ": " + msg + "\n  in: " + last);
        w.Error(n, msg);
        w.Done(inProc ? (byte)0xFF : (byte)0xFD, 3, 0, 0);
    }

    void Done(int cmd, long rows, bool count) => w.Done(inProc ? (byte)0xFF : (byte)0xFD, count && !NoCount ? 0x11 : 1, cmd, rows);

    bool Exec(Stmt s)
    {
        switch (s.K)
        {
            case "block": return s.Body.All(Exec);
            case "if": return Convert.ToInt32(Scalar([.. Sql.Tokenize("case when"), .. s.T, .. Sql.Tokenize(" then 1 else 0 end")])) == 1 ? Exec(s.A) : s.B == null || Exec(s.B);
            case "return": ret = s.T.Count > 1 ? Convert.ToInt32(Scalar(s.T.Skip(1))) : 0; return false;
            // START TRANSACTION on MariaDB commits any open transaction, so a nested begin commits
            // the outer one and the first commit ends everything, unlike SQL Server, which counts
            // nesting levels in @@TRANCOUNT.
            case "begin": Raw("start transaction"); InTx = true; return true;
            case "commit": case "rollback": Raw(s.K); InTx = false; return true;
            case "proc": SaveProc(s.T); return true;
            case "declare":
                int i = 1;
                foreach (var d in Decls(s.T, ref i)) Vars[d.N] = new Var { Ty = d.Ty, V = d.Def == null ? null : Coerce(d.Ty, Scalar(d.Def)) };
                return true;
            case "set":
                if (s.T.Count > 2 && s.T[1].K == 'v' && s.T[2].Op("=")) { var v = Get(s.T[1].T); v.V = Coerce(v.Ty, Scalar(s.T.Skip(3))); }
                else if (s.T.Count > 2 && s.T[1].Is("nocount")) NoCount = s.T[2].Is("on");
                return true;   // other SET options have no MariaDB counterpart that matters here
            default: Query(s.T); return true;
        }
    }

    Var Get(string name) => Vars.TryGetValue(name, out var v) ? v : throw new TsqlError(137, "Must declare the scalar variable \"" + name + "\".");

    string Translate(List<Tok> flat)
    {
        var l = Sql.Tree(flat);
        Sql.Rewrite(l, this);
        Sql.Ddl(l);
        last = Sql.Render(l, n => n.StartsWith("@@") ? n : Literal(Get(n).V));
        if (Trace) Console.WriteLine(last);
        return last;
    }

    static string Literal(object v) => v switch
    {
        null or DBNull => "NULL",
        string s => "'" + s.Replace("'", "''") + "'",
        bool b => b ? "1" : "0",
        DateTime d => "'" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'",
        Guid g => "'" + g + "'",
        byte[] b => "X'" + Convert.ToHexString(b) + "'",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => "'" + v.ToString().Replace("'", "''") + "'",
    };

    public static object Coerce(Ty ty, object v) => v == null || v is DBNull ? null : ty.T switch
    {
        0xE7 => v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString(),
        0x26 => Convert.ToInt64(v),
        0x68 => v is string s ? s != "0" && !s.Equals("false", StringComparison.OrdinalIgnoreCase) : Convert.ToBoolean(v),
        0x6A => Convert.ToDecimal(v, CultureInfo.InvariantCulture),
        0x6D => Convert.ToDouble(v, CultureInfo.InvariantCulture),
        0x6F => Convert.ToDateTime(v, CultureInfo.InvariantCulture),
        _ => v,
    };

    object Scalar(IEnumerable<Tok> expr)
    {
        using var c = new MySqlCommand(Translate([Tok.W("select"), .. expr]), my);
        var v = c.ExecuteScalar();
        return v is DBNull ? null : v;
    }

    /// <summary>One statement on MariaDB; its rows (or its count) go to the client, or into variables for SELECT @v = ...</summary>
    void Query(List<Tok> t)
    {
        string first = t[0].K == 'w' ? t[0].Lo : "";
        // PRINT is dropped without sending its text, whereas SQL Server returns it to the client
        // as an informational message.
        if (first == "print") return;
        List<string> into = null;
        if (first == "select" && t.Count > 2 && t[1].K == 'v' && t[2].Op("="))
        {
            into = [];
            t = [.. t];
            for (int i = 1, depth = 0; i < t.Count && !(depth == 0 && t[i].Is("from")); i++)
            {
                depth += t[i].Op("(") ? 1 : t[i].Op(")") ? -1 : 0;
                if (depth == 0 && t[i].K == 'v' && (t[i - 1].Is("select") || t[i - 1].Op(",")) && i + 1 < t.Count && t[i + 1].Op("="))
                {
                    into.Add(t[i].T);
                    t.RemoveRange(i, 2);
                }
            }
        }
        using var cmd = new MySqlCommand(Translate(t), my);
        using var r = cmd.ExecuteReader();
        int code = first switch { "insert" => 0xC3, "delete" => 0xC4, "update" => 0xC5, _ => 0 };
        if (r.FieldCount == 0)
        {
            r.Close();
            RowCount = Math.Max(r.RecordsAffected, 0);
            Done(code, RowCount, code != 0);
            return;
        }
        var cols = r.GetColumnSchema();
        var types = Enumerable.Range(0, r.FieldCount).Select(r.GetFieldType).ToArray();
        var rows = new List<object[]>();
        while (r.Read())
        {
            var row = new object[r.FieldCount];
            r.GetValues(row);
            rows.Add(row);
        }
        RowCount = rows.Count;
        if (into != null)
        {
            for (int k = 0; k < into.Count && rows.Count > 0; k++) Get(into[k]).V = Coerce(Get(into[k]).Ty, rows[^1][k]);
        }
        else
        {
            var tys = cols.Select((c, k) => Ty.FromColumn(types[k], (MySqlDbColumn)c, rows, k)).ToArray();
            w.Columns([.. cols.Select(c => c.ColumnName)], tys);
            foreach (var row in rows)
            {
                w.B.Write((byte)0xD1);
                for (int k = 0; k < row.Length; k++) tys[k].WriteValue(w.B, row[k]);
            }
        }
        Done(0xC1, rows.Count, true);
    }

    /// <summary>@name type [= default] [OUTPUT], ... of DECLARE and of a procedure header.</summary>
    static List<(string N, Ty Ty, List<Tok> Def)> Decls(List<Tok> t, ref int i)
    {
        var l = new List<(string, Ty, List<Tok>)>();
        while (i < t.Count && t[i].K == 'v')
        {
            string n = t[i++].T;
            if (i < t.Count && t[i].Is("as")) i++;
            var ty = Until(t, ref i);
            var nums = ty.Where(x => x.K == 'n').Select(x => int.Parse(x.T)).ToList();
            List<Tok> def = null;
            if (i < t.Count && t[i].Op("=")) { i++; def = Until(t, ref i); }
            while (i < t.Count && t[i].K == 'w' && t[i].Lo is "output" or "out" or "readonly") i++;
            l.Add((n, Ty.FromTsql(ty[0].T, nums.Count > 0 ? nums[0] : 18, nums.Count > 1 ? nums[1] : 0), def));
            if (i < t.Count && t[i].Op(",")) i++;
        }
        return l;
    }

    static List<Tok> Until(List<Tok> t, ref int i)
    {
        var r = new List<Tok>();
        for (int depth = 0; i < t.Count; r.Add(t[i++]))
        {
            if (depth == 0 && (t[i].K == 'o' && t[i].T is "=" or "," or ")" || t[i].K == 'w' && t[i].Lo is "output" or "out" or "readonly" or "as")) break;
            depth += t[i].Op("(") ? 1 : t[i].Op(")") ? -1 : 0;
        }
        return r;
    }

    static string ProcName(List<Tok> t, ref int i)
    {
        string name = null;
        for (i = 2; i < t.Count && (t[i].K is 'w' or 'q' || t[i].Op(".")) && !t[i].Is("as"); i++)
        {
            if (!t[i].Op(".")) name = t[i].T;
        }
        return name;
    }

    void SaveProc(List<Tok> t)
    {
        int i = 0;
        Raw("create table if not exists tds_procedures (name varchar(128) primary key, body longtext not null)");
        // Creating a procedure whose name is already stored replaces it, and procedures are keyed
        // by bare name, so one name in two schemas shares one row; SQL Server refuses an existing
        // name and keeps schemas apart.
        using var c = new MySqlCommand("replace into tds_procedures values (@n, @b)", my);
        c.Parameters.AddWithValue("@n", ProcName(t, ref i));
        c.Parameters.AddWithValue("@b", text[t[0].Pos..]);
        c.ExecuteNonQuery();
        Done(0, 0, false);
    }

    /// <summary>A stored procedure called by RPC: parameters bound by name, defaults evaluated, body run.</summary>
    public int? Call(W w, string name, Dictionary<string, Var> given, Dictionary<string, Var> vars)
    {
        name = name.Split('.')[^1].Trim('[', ']');
        bool noCount = NoCount;
        List<Stmt> Body()
        {
            string body = null;
            try
            {
                using var c = new MySqlCommand("select body from tds_procedures where name = @n", my);
                c.Parameters.AddWithValue("@n", name);
                body = c.ExecuteScalar() as string;
            }
            catch (MySqlException) { }
            if (body == null) throw new TsqlError(2812, "Could not find stored procedure '" + name + "'.");
            text = body;
            var t = Sql.Tokenize(body);
            int i = 0;
            ProcName(t, ref i);
            if (i < t.Count && t[i].Op("(")) i++;
            foreach (var d in Decls(t, ref i))
                vars[d.N] = new Var { Ty = d.Ty, V = given.TryGetValue(d.N, out var g) ? Coerce(d.Ty, g.V) : d.Def == null ? null : Coerce(d.Ty, Scalar(d.Def)) };
            while (i < t.Count && !t[i].Is("as")) i++;
            i++;
            return Sql.Block(t, ref i, false);
        }
        try
        {
            return Run(w, "", vars, true, Body);
        }
        finally { NoCount = noCount; }
    }
}
