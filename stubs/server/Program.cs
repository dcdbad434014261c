// Stand-in for the game's HTTP server: app_api/shuerte/handleRecord.php (leaderboard, feedback) and app_para/shuerte_para.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Mono.Data.Sqlite;
using Newtonsoft.Json.Linq;

static class Program
{
    static SqliteConnection db;
    const string Rank = "SELECT (SELECT COUNT(*) FROM records b WHERE b.record < a.record) + 1, name, record FROM records a";

    static void Main(string[] args)
    {
        string file = Environment.GetEnvironmentVariable("PROGRAM_SETTINGS");
        if (string.IsNullOrEmpty(file)) file = FindUp(Environment.CurrentDirectory) ?? FindUp(AppDomain.CurrentDomain.BaseDirectory);
        var settings = file != null ? JObject.Parse(File.ReadAllText(file)) : new JObject();
        string baseDir = file != null ? Path.GetDirectoryName(Path.GetFullPath(file)) : Environment.CurrentDirectory;
        int port = (int?)settings["serverPort"] ?? 8765;
        string data = Path.Combine(baseDir, (string)settings["serverDataPath"] ?? "server");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--data") data = Path.GetFullPath(args[i + 1]);
        }
        Directory.CreateDirectory(data);
        db = new SqliteConnection("Data Source=" + Path.Combine(data, "server.db"));
        db.Open();
        Sql("CREATE TABLE IF NOT EXISTS records (id INTEGER PRIMARY KEY, name TEXT UNIQUE, record REAL)");
        Sql("CREATE TABLE IF NOT EXISTS feedback (id INTEGER PRIMARY KEY, contact TEXT, message TEXT, vv TEXT, dates TEXT)");

        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Console.WriteLine($"server listening on http://127.0.0.1:{port}/ data {data}");
        while (true)
        {
            var ctx = listener.GetContext();
            string path = ctx.Request.Url.AbsolutePath, body = null, note = "";
            int status = 200;
            try
            {
                if (ctx.Request.HttpMethod == "POST" && path == "/app_api/shuerte/handleRecord.php")
                {
                    var form = ParseForm(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
                    note = " " + form.Get("action");
                    body = Handle(form);
                }
                else if (ctx.Request.HttpMethod == "GET" && path == "/app_para/shuerte_para.json")
                {
                    string own = Path.Combine(data, "app_para", "shuerte_para.json");
                    body = File.ReadAllText(File.Exists(own) ? own : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app_para", "shuerte_para.json"));
                    ctx.Response.ContentType = "application/json";
                }
                if (body == null) { status = 404; body = "not found"; }
            }
            catch (Exception e) { status = 500; body = e.Message; }
            Console.WriteLine($"{ctx.Request.HttpMethod} {path}{note} -> {status}");
            var bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    static string Handle(Dictionary<string, string> f)
    {
        switch (f.Get("action"))
        {
            case "submit_record":
                Sql("INSERT OR IGNORE INTO records (name, record) VALUES (@p0, @p1)", f.Get("name"), Num(f.Get("record")));
                return "ok";
            case "update_record":
                Sql("UPDATE records SET record = @p1 WHERE name = @p0", f.Get("name"), Num(f.Get("record")));
                return "ok";
            case "query_100record":
                return Rows(Rank + " ORDER BY record, id LIMIT 100");
            case "query_record":
                string row = Rows(Rank + " WHERE name = @p0", f.Get("name"));
                return row != "" ? row : "-1</next>" + f.Get("name") + "</next></next>";
            case "query_spendTime":
                return Rows("SELECT name, record FROM records WHERE name = @p0", f.Get("name"));
            case "submit_feedback":
                Sql("INSERT INTO feedback (contact, message, vv, dates) VALUES (@p0, @p1, @p2, @p3)", f.Get("contact"), f.Get("message"), f.Get("vv"), f.Get("dates"));
                return "ok";
        }
        return null;
    }

    static string FindUp(string dir)
    {
        for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
            if (File.Exists(Path.Combine(d.FullName, "settings.json"))) return Path.Combine(d.FullName, "settings.json");
        return null;
    }

    static Dictionary<string, string> ParseForm(string s) =>
        s.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(new[] { '=' }, 2))
         .ToDictionary(p => Unescape(p[0]), p => p.Length > 1 ? Unescape(p[1]) : "");

    static string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));
    static string Get(this Dictionary<string, string> d, string k) => d.TryGetValue(k, out var v) ? v : "";
    static double Num(string s) => double.Parse(s, CultureInfo.InvariantCulture);

    static SqliteCommand Cmd(string sql, object[] ps)
    {
        var c = new SqliteCommand(sql, db);
        for (int i = 0; i < ps.Length; i++) c.Parameters.AddWithValue("@p" + i, ps[i]);
        return c;
    }

    static void Sql(string sql, params object[] ps) { using (var c = Cmd(sql, ps)) c.ExecuteNonQuery(); }

    static string Rows(string sql, params object[] ps)
    {
        var sb = new StringBuilder();
        using (var c = Cmd(sql, ps))
        using (var r = c.ExecuteReader())
            while (r.Read())
                for (int i = 0; i < r.FieldCount; i++)
                    sb.Append(Convert.ToString(r.GetValue(i), CultureInfo.InvariantCulture)).Append("</next>");
        return sb.ToString();
    }
}
