// Plain stand-in for the game's server (not rebuilt here): HTTP on 127.0.0.1 with the paths that the
// game's NetworkMgr posts JSON to. Users are kept in a JSON file; the ranking is by BP. The port, the
// version it answers and the users file are settings (settings.json beside the program), each of which
// a command-line option (--port, --version, --users) overrides.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

static class Program
{
    static JsonArray users;
    static string usersFile;
    static int version;

    // the fields a user keeps, as NetworkMgr sends them (U_GROUP comes back as GROUP)
    static readonly string[] Fields = { "NICK", "BP", "U_GROUP", "M", "GOLD", "AIR", "UP", "LAN", "AD", "GOLDCS", "ITEMCSNUM", "ITEMCS",
        "FIGHTERCS", "MAXUP", "UPINFO", "ITEM", "QUESTLV", "QUESTNOW", "SAVE1", "SAVE2", "INFANTRY", "AIRCRAFTS", "VEHICLES", "BUILDINGS" };

    static int Main(string[] args)
    {
        JsonNode settings = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
        int port = (int)settings["port"];
        version = (int)settings["version"];
        usersFile = (string)settings["users"];
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--version": version = int.Parse(args[i + 1]); break;
                case "--users": usersFile = args[i + 1]; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        users = File.Exists(usersFile) ? JsonNode.Parse(File.ReadAllText(usersFile)).AsArray() : new JsonArray();

        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("game server on http://127.0.0.1:" + port + "/ (version " + version + ", users " + Path.GetFullPath(usersFile) + ")");
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            JsonObject answer;
            try
            {
                answer = Answer(path, JsonNode.Parse(body).AsObject());
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
            {
                answer = new JsonObject { ["Result"] = "NO", ["Error"] = e.Message };
            }
            Console.WriteLine(path + " " + body + " -> " + answer.ToJsonString());
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    static JsonObject Answer(string path, JsonObject q)
    {
        switch (path)
        {
            case "Version.php":
                return new JsonObject { ["Ver"] = version };
            case "Login.php":
                return Login(q);
            case "User/Insert.php":
            case "User/Update.php":
            case "Ranking/Update.php":
                JsonObject user = User(q);
                if (user == null) return new JsonObject { ["Result"] = "NO" };
                foreach (string f in Fields.Where(f => q.ContainsKey(f))) user[f] = q[f].DeepClone();
                Save();
                return new JsonObject { ["Result"] = "OK" };
            case "User/Select.php":
                return Select(User(q));
            case "Ranking/SelectAll.php":
                return Ranking(User(q));
            default:
                return new JsonObject { ["Result"] = "NO", ["Error"] = "unknown path " + path };
        }
    }

    static JsonObject User(JsonObject q)
    {
        long idx = (long)(double)q["I_IDX"];
        return users.Select(u => u.AsObject()).FirstOrDefault(u => (long)u["IDX"] == idx);
    }

    // a new Type/ID pair becomes a new user
    static JsonObject Login(JsonObject q)
    {
        string type = (string)q["Type"], id = (string)q["ID"];
        JsonObject user = users.Select(u => u.AsObject()).FirstOrDefault(u => (string)u["TYPE"] == type && (string)u["ID"] == id);
        bool isNew = user == null;
        if (isNew)
        {
            long idx = users.Count == 0 ? 1 : users.Max(u => (long)u["IDX"]) + 1;
            user = new JsonObject { ["IDX"] = idx, ["TYPE"] = type, ["ID"] = id, ["DATE"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            users.Add(user);
            Save();
        }
        return new JsonObject { ["Result"] = "OK", ["IDX"] = (long)user["IDX"], ["NewUser"] = isNew, ["Date"] = (string)user["DATE"] };
    }

    static string Text(JsonObject user, string field)
    {
        JsonNode v = user[field];
        return v == null ? "" : v.GetValueKind() == JsonValueKind.String ? (string)v : v.ToJsonString();
    }

    static JsonArray List(JsonObject user, string field)
    {
        return new JsonArray(Text(user, field).Split('|', StringSplitOptions.RemoveEmptyEntries).Select(s => (JsonNode)JsonValue.Create(s)).ToArray());
    }

    static JsonObject Select(JsonObject user)
    {
        if (user == null || user["NICK"] == null) return new JsonObject { ["Result"] = "NO" };
        var a = new JsonObject { ["Result"] = "OK" };
        foreach (string f in new[] { "NICK", "AIR", "UP", "LAN", "ITEMCSNUM", "ITEMCS", "FIGHTERCS", "MAXUP", "UPINFO", "SAVE1", "SAVE2" }) a[f] = Text(user, f);
        foreach (string f in new[] { "BP", "M", "GOLD", "AD", "GOLDCS", "INFANTRY", "AIRCRAFTS", "VEHICLES", "BUILDINGS" }) a[f] = user[f] == null ? 0 : user[f].DeepClone();
        a["GROUP"] = user["U_GROUP"] == null ? 0 : user["U_GROUP"].DeepClone();
        foreach (string f in new[] { "ITEM", "QUESTLV", "QUESTNOW" }) a[f] = List(user, f);
        return a;
    }

    static JsonObject Ranking(JsonObject me)
    {
        var ranked = users.Select(u => u.AsObject()).Where(u => u["NICK"] != null).OrderByDescending(u => (long)u["BP"]).ToList();
        var list = new JsonArray();
        for (int i = 0; i < ranked.Count && i < 100; i++)
        {
            list.Add(new JsonObject { ["RANK"] = i + 1, ["LAN"] = Text(ranked[i], "LAN"), ["NICK"] = Text(ranked[i], "NICK"), ["BP"] = (long)ranked[i]["BP"] });
        }
        int myRank = me == null ? 0 : ranked.IndexOf(me) + 1;
        return new JsonObject { ["Result"] = "OK", ["MY_RANK"] = myRank, ["Ranking"] = list };
    }

    static void Save()
    {
        File.WriteAllText(usersFile, users.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
    }
}
