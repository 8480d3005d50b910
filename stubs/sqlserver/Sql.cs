// Stand-in for Microsoft SQL Server, used for running the site on Linux.
// T-SQL text -> tokens -> statements (batches, IF/BEGIN/END, DECLARE/SET/RETURN) and T-SQL -> MariaDB translation
// of the constructs the site uses: [x], N'', TOP, '+' on strings and dates, getdate/newid/dateadd/datediff/datepart/
// datename/convert/cast/charindex/isnull/len, @@IDENTITY, dbo., reserved names, CREATE TABLE/INDEX DDL.
using System.Text;

class Tok
{
    public char K;        // w word, q quoted name, s string, n number, v @variable, o operator, g (group)
    public string T;
    public bool Sp = true;
    public int Pos;
    public List<Tok> Kids;
    public string Lo => T.ToLowerInvariant();
    public Tok Copy() => (Tok)MemberwiseClone();
    public bool Op(string o) => K == 'o' && T == o;
    public bool Is(string w) => K == 'w' && T.Equals(w, StringComparison.OrdinalIgnoreCase);
    public static Tok W(string t) => new() { K = 'w', T = t };
    public static Tok O(string t) => new() { K = 'o', T = t, Sp = false };
    public static Tok S(string t) => new() { K = 's', T = t };
    public static Tok G(List<Tok> k, bool sp = false) => new() { K = 'g', T = "(", Kids = k, Sp = sp };
}

class Stmt
{
    public string K;      // block, if, declare, set, return, proc, begin, commit, rollback, sql
    public List<Tok> T;
    public Stmt A, B;
    public List<Stmt> Body;
}

static class Sql
{
    public static List<Tok> Tokenize(string s)
    {
        var l = new List<Tok>();
        bool sp = false;
        for (int i = 0; i < s.Length;)
        {
            char c = s[i], c1 = i + 1 < s.Length ? s[i + 1] : '\0';
            if (char.IsWhiteSpace(c)) { i++; sp = true; continue; }
            if (c == '-' && c1 == '-') { while (i < s.Length && s[i] != '\n') i++; sp = true; continue; }
            if (c == '/' && c1 == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? s.Length : e + 2; sp = true; continue; }
            int st = i;
            var t = new Tok { Sp = sp, Pos = i };
            if (c == '\'' || (c is 'N' or 'n' && c1 == '\''))
            {
                if (c != '\'') i++;
                int b = ++i;
                while (i < s.Length && (s[i] != '\'' || (i + 1 < s.Length && s[i + 1] == '\''))) i += s[i] == '\'' ? 2 : 1;
                t.K = 's'; t.T = s[b..Math.Min(i, s.Length)]; i++;
            }
            else if (c is '[' or '"' or '`')
            {
                char end = c == '[' ? ']' : c;
                var sb = new StringBuilder();
                for (i++; i < s.Length && (s[i] != end || (i + 1 < s.Length && s[i + 1] == end)); i++) { sb.Append(s[i]); if (s[i] == end) i++; }
                t.K = 'q'; t.T = sb.ToString(); i++;
            }
            else if (c == '@' || char.IsLetter(c) || c is '_' or '#')
            {
                for (i++; i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] is '_' or '#' or '$' or '@'); i++) { }
                t.K = c == '@' ? 'v' : 'w'; t.T = s[st..i];
            }
            else if (char.IsDigit(c) || (c == '.' && char.IsDigit(c1)))
            {
                for (i++; i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '.' || ((s[i] is '+' or '-') && s[i - 1] is 'e' or 'E' && !s[st..i].StartsWith("0x"))); i++) { }
                t.K = 'n'; t.T = s[st..i];
            }
            else
            {
                i += c1 == '=' && c is '<' or '>' or '!' || c == '<' && c1 == '>' || c == '!' && c1 is '<' or '>' ? 2 : 1;
                t.K = 'o'; t.T = s[st..i];
            }
            l.Add(t);
            sp = false;
        }
        return l;
    }

    // ---- statements ----

    public static List<Stmt> Block(List<Tok> t, ref int i, bool untilEnd)
    {
        var l = new List<Stmt>();
        while (i < t.Count)
        {
            if (t[i].Op(";")) { i++; continue; }
            if (untilEnd && t[i].Is("end")) { i++; break; }
            l.Add(One(t, ref i));
        }
        return l;
    }

    static string Lo(List<Tok> t, int i) => i < t.Count && t[i].K == 'w' ? t[i].Lo : "";

    static Stmt One(List<Tok> t, ref int i)
    {
        string k = Lo(t, i), k1 = Lo(t, i + 1);
        if (k == "begin" && k1 is not ("tran" or "transaction"))
        {
            i++;
            return new Stmt { K = "block", Body = Block(t, ref i, true) };
        }
        if (k == "if")
        {
            i++;
            var s = new Stmt { K = "if", T = Take(t, ref i, true) };
            s.A = One(t, ref i);
            while (i < t.Count && t[i].Op(";")) i++;
            if (Lo(t, i) == "else") { i++; s.B = One(t, ref i); }
            return s;
        }
        if (k is "create" or "alter" && k1 is "proc" or "procedure")
        {
            var s = new Stmt { K = "proc", T = t.GetRange(i, t.Count - i) };
            i = t.Count;
            return s;
        }
        return new Stmt { K = k is "declare" or "set" or "return" or "begin" or "commit" or "rollback" ? k : "sql", T = Take(t, ref i, false) };
    }

    /// <summary>Tokens of one statement (or of an IF condition): up to ';' or the first word that starts another statement.</summary>
    static List<Tok> Take(List<Tok> t, ref int i, bool cond)
    {
        var r = new List<Tok>();
        int depth = 0, cases = 0;
        string first = cond ? "" : Lo(t, i), prev = "";
        bool values = false, set = false;
        for (; i < t.Count; i++)
        {
            var x = t[i];
            if (x.Op("(")) depth++;
            else if (x.Op(")")) depth--;
            else if (depth == 0 && x.Op(";")) break;
            else if (depth == 0 && x.K == 'w' && (r.Count > 0 || cond))
            {
                string w = x.Lo;
                bool stop = w switch
                {
                    "case" => false,
                    "end" or "else" => cases == 0,
                    "if" => prev is not ("table" or "proc" or "procedure" or "view" or "index" or "database"),
                    "insert" or "declare" or "begin" or "return" or "exec" or "execute" or "print" or "while"
                        or "commit" or "rollback" or "truncate" or "create" or "use" => true,
                    "drop" or "alter" => first != "alter",
                    "update" or "delete" => prev is not ("on" or "for"),
                    "set" => !(first == "update" && !set) && prev is not ("delete" or "update"),
                    "select" => cond || !(prev is "union" or "all" or "except" or "intersect" || first == "insert" && !values || first == "create"),
                    _ => false,
                };
                if (stop) break;
                if (w == "case") cases++;
                else if (w == "end") cases--;
                else if (w == "values") values = true;
                else if (w == "set") set = true;
            }
            if (x.K == 'w') prev = x.Lo;
            r.Add(x);
        }
        return r;
    }

    // ---- translation ----

    /// <summary>Nests the tokens inside parentheses into 'g' tokens.</summary>
    public static List<Tok> Tree(List<Tok> flat)
    {
        var stack = new Stack<List<Tok>>();
        var cur = new List<Tok>();
        foreach (var t in flat)
        {
            if (t.Op("(")) { var g = Tok.G([], t.Sp); cur.Add(g); stack.Push(cur); cur = g.Kids; }
            else if (t.Op(")") && stack.Count > 0) cur = stack.Pop();
            else cur.Add(t.Copy());
        }
        while (stack.Count > 0) cur = stack.Pop();
        return cur;
    }

    public static string Render(List<Tok> l, Func<string, string> var)
    {
        var sb = new StringBuilder();
        Render(l, var, sb);
        return sb.ToString();
    }

    static void Render(List<Tok> l, Func<string, string> var, StringBuilder sb)
    {
        foreach (var t in l)
        {
            if (sb.Length > 0 && sb[^1] != '(' && (t.Sp || (char.IsLetterOrDigit(sb[^1]) || sb[^1] == '_') && t.K is 'w' or 'n' or 'v')) sb.Append(' ');
            switch (t.K)
            {
                case 'g': sb.Append('('); Render(t.Kids, var, sb); sb.Append(')'); break;
                case 's': sb.Append('\'').Append(t.T).Append('\''); break;
                case 'q': sb.Append('`').Append(t.T.Replace("`", "``")).Append('`'); break;
                case 'v': sb.Append(var(t.T)); break;
                default: sb.Append(t.T); break;
            }
        }
    }

    static List<List<Tok>> Args(List<Tok> kids)
    {
        var a = new List<List<Tok>> { new() };
        foreach (var t in kids)
        {
            if (t.Op(",")) a.Add([]); else a[^1].Add(t);
        }
        return a;
    }

    static List<Tok> Join(IEnumerable<List<Tok>> args)
    {
        var l = new List<Tok>();
        foreach (var a in args) { if (l.Count > 0) l.Add(Tok.O(",")); l.AddRange(a); }
        return l;
    }

    static readonly Dictionary<string, string> Units = new()
    {
        ["year"] = "year", ["yy"] = "year", ["yyyy"] = "year", ["quarter"] = "quarter", ["qq"] = "quarter", ["q"] = "quarter",
        ["month"] = "month", ["mm"] = "month", ["m"] = "month", ["dayofyear"] = "day", ["dy"] = "day", ["y"] = "day",
        ["day"] = "day", ["dd"] = "day", ["d"] = "day", ["week"] = "week", ["wk"] = "week", ["ww"] = "week",
        ["weekday"] = "day", ["dw"] = "day", ["w"] = "day", ["hour"] = "hour", ["hh"] = "hour", ["minute"] = "minute",
        ["mi"] = "minute", ["n"] = "minute", ["second"] = "second", ["ss"] = "second", ["s"] = "second",
    };

    // datediff counts unit boundaries crossed: both sides are cut to the unit first
    static readonly Dictionary<string, string> Cut = new()
    {
        ["year"] = "%Y-01-01", ["quarter"] = "%Y-%m-01", ["month"] = "%Y-%m-01", ["week"] = "%Y-%m-%d", ["day"] = "%Y-%m-%d",
        ["hour"] = "%Y-%m-%d %H:00:00", ["minute"] = "%Y-%m-%d %H:%i:00",
    };

    static readonly Dictionary<string, string> Styles = new()
    {
        ["120"] = "%Y-%m-%d %H:%i:%s", ["20"] = "%Y-%m-%d %H:%i:%s", ["121"] = "%Y-%m-%d %H:%i:%s.%f", ["21"] = "%Y-%m-%d %H:%i:%s.%f",
        ["23"] = "%Y-%m-%d", ["112"] = "%Y%m%d", ["111"] = "%Y/%m/%d", ["102"] = "%Y.%m.%d", ["108"] = "%H:%i:%s",
        ["8"] = "%H:%i:%s", ["101"] = "%m/%d/%Y", ["103"] = "%d/%m/%Y",
    };

    static readonly HashSet<string> Kw = [.. ("select from where and or not like between in is then when else end case as on order by group having "
        + "values into union all distinct top join inner outer cross left right exists asc desc update insert delete set return if "
        + "begin declare with escape limit interval").Split(' ')];

    static readonly HashSet<string> StrFns = [.. "concat substring left right upper lower ltrim rtrim replace date_format monthname dayname char space reverse trim lpad rpad uuid".Split(' ')];

    /// <summary>A T-SQL type as a MariaDB CAST target.</summary>
    static List<Tok> CastType(List<Tok> ty)
    {
        var len = ty.Count > 1 && ty[1].K == 'g' && !ty[1].Kids[0].Is("max") ? ty[1] : null;
        return ty[0].Lo switch
        {
            "varchar" or "nvarchar" or "char" or "nchar" or "text" or "ntext" or "sysname" => len == null ? [Tok.W("char")] : [Tok.W("char"), len],
            "int" or "bigint" or "smallint" or "tinyint" => [Tok.W("signed")],
            "bit" => [Tok.W("unsigned")],
            "datetime" or "smalldatetime" or "datetime2" => [Tok.W("datetime")],
            "money" or "smallmoney" => [.. Sql.Tokenize(" decimal(19,4)")],
            "float" => [Tok.W("double")],
            "real" => [Tok.W("float")],
            "uniqueidentifier" => [.. Sql.Tokenize(" char(36)")],
            _ => ty,
        };
    }

    /// <summary>Column type of CREATE TABLE.</summary>
    static List<Tok> ColumnType(List<Tok> ty)
    {
        var len = ty.Count > 1 && ty[1].K == 'g' ? ty[1] : null;
        bool max = len != null && len.Kids[0].Is("max");
        string r = ty[0].Lo switch
        {
            "nvarchar" or "varchar" => max || int.Parse(len?.Kids[0].T ?? "1") > 2000 ? "longtext" : "varchar",
            "nchar" => "char",
            "text" or "ntext" => "longtext",
            "tinyint" => "tinyint unsigned",
            "bit" => "tinyint(1)",
            "datetime" or "smalldatetime" or "datetime2" => "datetime(3)",
            "money" => "decimal(19,4)",
            "smallmoney" => "decimal(10,4)",
            "float" => "double",
            "real" => "float",
            "uniqueidentifier" => "char(36)",
            "image" => "longblob",
            "varbinary" => max ? "longblob" : null,
            _ => null,
        };
        if (r == null) return [Tok.W(ty[0].Lo), .. ty.Skip(1)];
        var l = Tokenize(" " + r);
        if (r is "char" or "varchar" && len != null) l.Add(len);
        return l;
    }

    static bool Stringy(List<Tok> op, Func<string, Ty> var)
    {
        if (op.Count == 1)
        {
            var t = op[0];
            return t.K == 's' || t.K == 'v' && var(t.T)?.IsString == true || t.K == 'g' && Args(t.Kids).Count == 1 && Stringy(t.Kids, var);
        }
        return op.Count == 2 && op[0].K == 'w' && op[1].K == 'g'
            && (StrFns.Contains(op[0].Lo) || op[0].Is("cast") && op[1].Kids.Any(k => k.Is("char")));
    }

    static bool Numeric(List<Tok> op, Func<string, Ty> var) =>
        op.Count == 1 && (op[0].K == 'n' || op[0].K == 'v' && var(op[0].T)?.T is 0x26 or 0x6A or 0x6D or 0x68);

    static bool Datey(List<Tok> op, Func<string, Ty> var) =>
        op.Count == 1 && op[0].K == 'v' && var(op[0].T)?.IsDate == true
        || op.Count == 2 && op[0].K == 'w' && op[0].Lo is "now" or "utc_timestamp" or "timestampadd" && op[1].K == 'g';

    /// <summary>'+' between operands of one expression: concat() for strings (none numeric), interval days for a date.</summary>
    static List<Tok> Chain(List<Tok> seg, Func<string, Ty> var)
    {
        var ops = new List<List<Tok>> { new() };
        var signs = new List<string>();
        foreach (var t in seg)
        {
            if (t.K == 'o' && t.T is "+" or "-" && ops[^1].Count > 0) { signs.Add(t.T); ops.Add([]); }
            else ops[^1].Add(t);
        }
        if (ops.Count < 2 || ops[^1].Count == 0) return seg;
        if (signs.All(s => s == "+") && ops.Any(o => Stringy(o, var)) && !ops.Any(o => Numeric(o, var)))
            return [new Tok { K = 'w', T = "concat", Sp = seg[0].Sp }, Tok.G(Join(ops))];
        if (Datey(ops[0], var) && !ops.Skip(1).Any(o => Datey(o, var)))
        {
            var r = new List<Tok>(ops[0]);
            for (int i = 1; i < ops.Count; i++) r.AddRange([Tok.O(signs[i - 1]), Tok.W("interval"), Tok.G(ops[i], true), Tok.W("day")]);
            return r;
        }
        return seg;
    }

    /// <summary>Rewrites one parenthesis level (and those inside it) in place; true when a TOP became LIMIT here.</summary>
    public static bool Rewrite(List<Tok> l, Session ses)
    {
        Func<string, Ty> var = n => ses.Vars.TryGetValue(n, out var v) ? v.Ty : null;
        for (int i = 0; i < l.Count; i++)
        {
            var t = l[i];
            var next = i + 1 < l.Count ? l[i + 1] : null;
            if (t.K == 'g')
            {
                if (Rewrite(t.Kids, ses) && i > 0 && l[i - 1].Is("in"))
                    t.Kids = [Tok.W("select"), Tok.O("*"), Tok.W("from"), Tok.G(t.Kids, true), Tok.W("as"), Tok.W("_t")];
                continue;
            }
            if (t.K == 'v')
            {
                switch (t.Lo)
                {
                    case "@@identity": l[i] = Tok.W("last_insert_id"); l.Insert(i + 1, Tok.G([])); l[i].Sp = t.Sp; break;
                    case "@@rowcount": l[i] = new Tok { K = 'n', T = ses.RowCount.ToString() }; break;
                    // SQL Server sets @@ERROR to the error number of the statement before it; this
                    // stub gives 0 in every case.
                    case "@@error": l[i] = new Tok { K = 'n', T = "0" }; break;
                    // SQL Server counts nested BEGIN TRAN levels, so two open levels read as 2
                    // there; this stub gives only 1 or 0.
                    case "@@trancount": l[i] = new Tok { K = 'n', T = ses.InTx ? "1" : "0" }; break;
                }
                continue;
            }
            if (t.K == 'q' && t.T.Equals("dbo", StringComparison.OrdinalIgnoreCase) || t.Is("dbo"))
            {
                if (next?.Op(".") == true) { l.RemoveRange(i, 2); i--; }
                continue;
            }
            if (t.K != 'w') continue;
            string lo = t.Lo;
            if (lo == "reads") t.K = 'q';
            else if (lo is "clustered" or "nonclustered" or "rowguidcol") { l.RemoveAt(i--); }
            else if (lo == "with" && next?.K == 'g' || lo == "textimage_on" || lo == "on" && (next?.Is("primary") == true || next?.K == 'q' && next.T.Equals("primary", StringComparison.OrdinalIgnoreCase)) && !(i + 2 < l.Count && l[i + 2].Is("key")))
            {
                l.RemoveRange(i--, 2);
            }
            else if (next?.K == 'g') Func(l, i, t, next);
        }
        // '+' chains between expression boundaries
        var outL = new List<Tok>();
        var seg = new List<Tok>();
        for (int i = 0; i < l.Count; i++)
        {
            var t = l[i];
            if (t.K == 'o' && t.T is "," or ";" or "=" or "<" or ">" or "<=" or ">=" or "<>" or "!=" or "!<" or "!>"
                || t.K == 'w' && Kw.Contains(t.Lo) && !(t.Lo is "left" or "right" && i + 1 < l.Count && l[i + 1].K == 'g'))
            {
                outL.AddRange(Chain(seg, var)); outL.Add(t); seg.Clear();
            }
            else seg.Add(t);
        }
        outL.AddRange(Chain(seg, var));
        l.Clear();
        l.AddRange(outL);
        bool top = Top(l);
        Aliases(l);
        return top;
    }

    /// <summary>T-SQL "alias = expression" in a select list -> "expression as alias".</summary>
    static void Aliases(List<Tok> l)
    {
        for (int i = 0; i < l.Count; i++)
        {
            if (!l[i].Is("select")) continue;
            int s = i + 1 < l.Count && l[i + 1].K == 'w' && l[i + 1].Lo is "distinct" or "all" ? i + 2 : i + 1;
            while (s + 1 < l.Count)
            {
                int e = s;
                while (e < l.Count && !l[e].Op(",") && !(l[e].K == 'w' && l[e].Lo is "from" or "where" or "group" or "order" or "union" or "into" or "having" or "limit")) e++;
                if (l[s].K is 'w' or 'q' && !Kw.Contains(l[s].Lo) && l[s + 1].Op("=") && e > s + 2)
                {
                    var name = l[s];
                    name.Sp = true;
                    l.RemoveRange(s, 2);
                    l.InsertRange(e - 2, [Tok.W("as"), name]);
                }
                if (e >= l.Count || !l[e].Op(",")) break;
                s = e + 1;
            }
        }
    }

    static void Func(List<Tok> l, int i, Tok t, Tok g)
    {
        var a = Args(g.Kids);
        string lo = t.Lo, unit = a[0].Count == 1 && Units.TryGetValue(a[0][0].Lo, out var u) ? u : null;
        switch (lo)
        {
            case "getdate": case "sysdatetime": t.T = "now"; g.Kids = [new Tok { K = 'n', T = "3" }]; break;
            case "getutcdate": t.T = "utc_timestamp"; g.Kids = [new Tok { K = 'n', T = "3" }]; break;
            case "newid":
                int k = i - 1;
                while (k >= 0 && !l[k].Is("order") && !(l[k].K == 'w' && l[k].Lo is "select" or "from" or "where")) k--;
                t.T = k >= 0 && l[k].Is("order") ? "rand" : "uuid";
                break;
            case "isnull": t.T = "ifnull"; break;
            // SQL Server's LEN leaves out trailing spaces, while char_length counts them, so 'ab
            // ' is 2 in SQL Server and 4 here.
            case "len": t.T = "char_length"; break;
            case "charindex": t.T = "locate"; break;
            case "scope_identity": t.T = "last_insert_id"; break;
            case "dateadd" when unit != null && a.Count == 3:
                t.T = "timestampadd"; a[0] = [Tok.W(unit)]; g.Kids = Join(a);
                break;
            case "datediff" when unit != null && a.Count == 3:
                t.T = "timestampdiff"; a[0] = [Tok.W(unit)];
                // SQL Server counts the week (Sunday) and quarter boundaries crossed, but here
                // weeks are cut only to the day and quarters to the month start, and timestampdiff
                // then counts whole spans. So Saturday to the following Sunday is 1 week in SQL
                // Server and 0 here, and March 1 to April 1 is 1 quarter there and 0 here. Seconds
                // have no cut, so 0.9 s to 1.1 s is 1 in SQL Server and 0 here.
                if (Cut.TryGetValue(unit, out var cut))
                    for (int j = 1; j < 3; j++) a[j] = [Tok.W("date_format"), Tok.G([.. a[j], Tok.O(","), Tok.S(cut)])];
                g.Kids = Join(a);
                break;
            case "datepart" or "datename" when unit != null && a.Count == 2:
                string p = a[0][0].Lo;
                // dayofweek numbers days with Sunday as 1 whatever the session settings, while SQL
                // Server's DATEPART(weekday) follows SET DATEFIRST.
                if (p is "dw" or "weekday" or "w") { t.T = lo == "datename" ? "dayname" : "dayofweek"; g.Kids = a[1]; }
                else if (p is "dy" or "dayofyear" or "y") { t.T = "dayofyear"; g.Kids = a[1]; }
                else if (lo == "datename" && unit == "month") { t.T = "monthname"; g.Kids = a[1]; }
                else { t.T = "extract"; g.Kids = [Tok.W(unit), Tok.W("from"), .. a[1]]; }
                break;
            case "convert" when a.Count >= 2:
                var ty = CastType(a[0]);
                if (a.Count == 3 && ty[0].Is("char") && Styles.TryGetValue(a[2][0].T, out var fmt))
                {
                    var df = new List<Tok> { Tok.W("date_format"), Tok.G([.. a[1], Tok.O(","), Tok.S(fmt)]) };
                    if (ty.Count > 1) { t.T = "left"; g.Kids = [.. df, Tok.O(","), .. ty[1].Kids]; }
                    else { t.T = "date_format"; g.Kids = df[1].Kids; }
                }
                else { t.T = "cast"; g.Kids = [.. a[1], Tok.W("as"), .. ty]; }
                break;
            case "cast":
                int x = g.Kids.FindLastIndex(k => k.Is("as"));
                if (x > 0) g.Kids = [.. g.Kids.Take(x + 1), .. CastType(g.Kids.Skip(x + 1).ToList())];
                break;
        }
    }

    /// <summary>SELECT [DISTINCT] TOP n / TOP (n) -> LIMIT n at the end of that SELECT.</summary>
    static bool Top(List<Tok> l)
    {
        bool had = false;
        for (int i = 0; i < l.Count; i++)
        {
            if (!l[i].Is("select")) continue;
            int j = i + 1;
            if (j < l.Count && l[j].K == 'w' && l[j].Lo is "distinct" or "all") j++;
            if (j + 1 >= l.Count || !l[j].Is("top")) continue;
            var n = l[j + 1].K == 'g' ? l[j + 1].Kids : [l[j + 1]];
            l.RemoveRange(j, 2);
            int end = l.FindIndex(j, x => x.K == 'w' && x.Lo is "union" or "except" or "intersect");
            var lim = new List<Tok> { Tok.W("limit") };
            lim.AddRange(n.Select(x => { x.Sp = true; return x; }));
            if (end < 0) l.AddRange(lim);
            else
            {
                var part = l.GetRange(i, end - i);
                part.AddRange(lim);
                l.RemoveRange(i, end - i);
                l.Insert(i, Tok.G(part, true));
            }
            had = true;
        }
        return had;
    }

    /// <summary>CREATE TABLE: T-SQL column types and IDENTITY to MariaDB; an IDENTITY column outside the primary key gets a key.</summary>
    public static void Ddl(List<Tok> l)
    {
        if (!(l.Count > 3 && l[0].Is("create") && l[1].Is("table"))) return;
        var g = l.FirstOrDefault(t => t.K == 'g');
        if (g == null) return;
        l.RemoveRange(l.IndexOf(g) + 1, l.Count - l.IndexOf(g) - 1);
        var items = Args(g.Kids);
        string identity = null, seed = null;
        var keyed = new List<string>();
        foreach (var it in items)
        {
            if (it.Count == 0) continue;
            if (it[0].K == 'w' && it[0].Lo is "constraint" or "primary" or "unique" or "foreign" or "check" or "key" or "index")
            {
                if (it.Any(t => t.Is("primary"))) keyed.AddRange(it.Where(t => t.K == 'g').SelectMany(t => t.Kids).Where(t => t.K is 'q' or 'w').Select(t => t.T.ToLowerInvariant()));
                continue;
            }
            int n = it.Count > 2 && it[2].K == 'g' ? 2 : 1;
            var ty = ColumnType(it.GetRange(1, n));
            it.RemoveRange(1, n);
            it.InsertRange(1, ty);
            for (int i = 1 + ty.Count; i < it.Count; i++)
            {
                string lo = it[i].K == 'w' ? it[i].Lo : "";
                if (lo == "identity")
                {
                    identity = it[0].T;
                    if (i + 1 < it.Count && it[i + 1].K == 'g') { seed = it[i + 1].Kids[0].T; it.RemoveAt(i + 1); }
                    it[i] = Tok.W("auto_increment");
                }
                else if (lo == "constraint" || lo == "collate") it.RemoveRange(i--, 2);
                else if (lo == "not" && i + 1 < it.Count && it[i + 1].Is("for")) it.RemoveRange(i--, 3);
                else if (lo == "primary") keyed.Add(it[0].T.ToLowerInvariant());
            }
        }
        if (identity != null && !keyed.Contains(identity.ToLowerInvariant()))
            items.Add([Tok.W("key"), Tok.G([new Tok { K = 'q', T = identity }])]);
        g.Kids = Join(items.Where(x => x.Count > 0));
        if (seed != null && seed != "1") l.AddRange([Tok.W("auto_increment"), Tok.O("="), new Tok { K = 'n', T = seed }]);
    }
}
