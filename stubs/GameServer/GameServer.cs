// Stand-in for the game server: a console program on 127.0.0.1 that answers each request code from a JSON world file.
//
// usage: dotnet run --project stubs/GameServer -- WORLD.json [--port N]
// Wire format and body encoding are the game's own (Basic.Net.Sockets.PackageOut, Basic.Net.Protocol.PackageConverter).
// World file:
//   { "port": 7000,
//     "replies": { "CODE": ENTRY, ... },
//     "push":    { "CODE": [ { "code": C, "reply": X } | { "code": C, "error": N }, ... ], ... } }
//   ENTRY = { "reply": X }             one reply, X = the public fields of the code's Down class (or its array/value)
//         | { "replies": [X1, X2 ...] } successive replies, the last one repeats
//         | { "error": N }             an error code, no body
//         | { "up": "TYPE", "by": "FIELD", "cases": { "VALUE": ENTRY, ... }, ...fallback }
//                                      a reply chosen by a field of the request: "up" names the request's Up type (a class
//                                      of Assembly-CSharp, plain or full name, or int/short/long/byte/bool/string), "by"
//                                      a field of it (a dotted path; "" = the whole value); the case named by its value
//                                      answers, else the entry's own reply/replies/error (none: an empty success).
//                                      A case may hold its own "push" list, sent instead of the request's, and its own
//                                      "by" and "cases" (chosen by another field).
//                                      "by" may be "$CODE.FIELD" (below): the case is chosen by an earlier request.
//   In a reply or a push, a string "$up.FIELD" (a dotted path; "$up" = the whole value) is replaced by that field of the
//   request, as the entry's "up" decodes it (an entry may name "up" with no cases just for that), so what the player
//   sent comes back where the real server echoes it;
//   "$CODE.FIELD" by that field of the latest request CODE (one whose entry has an "up"; none yet: null, or the text
//   after a "|": "$30001.guild_name|Heroes"); "$CODE-N.FIELD" by the one N requests before it. CODE may name a case path,
//   "$35003/2000001-1.progress": the requests that chose that case (cases joined by "/").
//   A code the world lacks gets an empty success. "push" lists messages sent after the reply to the named request.
//   The Down type of a code comes from its [Cmd] class in Assembly-CSharp. The server keeps no game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using Basic.Net.Protocol;
using Basic.Net.Sockets;

public static class GameServerProgram
{
    private static readonly JsonSerializerOptions _json = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };
    private static readonly Dictionary<int, Type> _downTypes = new Dictionary<int, Type>();
    private static readonly Dictionary<string, int> _replyCount = new Dictionary<string, int>();
    private static readonly Dictionary<string, List<JsonNode>> _ups = new Dictionary<string, List<JsonNode>>();
    private static readonly object _lock = new object();
    private static JsonObject _replies = new JsonObject();
    private static JsonObject _push = new JsonObject();

    public static int Main(string[] args)
    {
        string worldPath = null;
        int port = 0;
        for (int i = 0; i < args.Length; ++i)
        {
            if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
            else worldPath = args[i];
        }
        if (worldPath == null)
        {
            Console.Error.WriteLine("usage: GameServer WORLD.json [--port N]");
            return 2;
        }
        var world = JsonNode.Parse(File.ReadAllText(worldPath)).AsObject();
        _replies = world["replies"] as JsonObject ?? new JsonObject();
        _push = world["push"] as JsonObject ?? new JsonObject();
        if (port == 0 && world["port"] != null) port = (int)world["port"];
        if (port == 0)
        {
            Console.Error.WriteLine("GameServer: no port (world \"port\" or --port)");
            return 2;
        }

        foreach (var type in typeof(Command).Assembly.GetTypes())
        {
            if (type.IsAbstract || !typeof(Command).IsAssignableFrom(type)) continue;
            var attr = type.GetCustomAttribute<CmdAttribute>(false);
            if (attr != null) _downTypes[attr.code] = attr.resultType;
        }

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("GameServer: listening on 127.0.0.1:" + port + " (" + _downTypes.Count + " commands, world " + worldPath + ")");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            var t = new Thread(() => _Serve(client));
            t.IsBackground = true;
            t.Start();
        }
    }

    private static void _Serve(TcpClient client)
    {
        var remote = client.Client.RemoteEndPoint;
        Console.WriteLine("GameServer: client " + remote + " connected");
        try
        {
            using (client)
            {
                var stream = client.GetStream();
                while (true)
                {
                    var frame = PackageIn.ReadFrame(stream);
                    if (frame == null) break;
                    var request = PackageOut.Unpack(frame);
                    Console.WriteLine("GameServer: <- " + request.code + " #" + request.pkgIndex + " (" + request.length + " bytes)");
                    JsonNode up;
                    string key;
                    var entry = _Choose(request, out up, out key);
                    _Write(stream, _Reply(request.code, request.pkgIndex, _Fill(_NextEntry(key, entry), up)));
                    var pushes = (entry != null && entry["push"] is JsonArray ? entry["push"] : _push[request.code.ToString()]) as JsonArray;
                    if (pushes == null) continue;
                    foreach (var p in pushes)
                    {
                        int code = (int)p["code"];
                        _Write(stream, _Reply(code, 0, _Fill(p.AsObject(), up)));
                    }
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("GameServer: client " + remote + ": " + e.Message);
        }
        Console.WriteLine("GameServer: client " + remote + " closed");
    }

    private static void _Write(Stream stream, PackageIn pkg)
    {
        Console.WriteLine("GameServer: -> " + pkg.code + " #" + pkg.pkgIndex + " err " + pkg.errCode + " (" + pkg.length + " bytes)");
        var bytes = pkg.Pack();
        stream.Write(bytes, 0, bytes.Length);
    }

    // the world entry of a request, its case chosen by the "by" field of the request's Up body (decoded as "up" names)
    private static JsonObject _Choose(PackageOut request, out JsonNode up, out string key)
    {
        up = null;
        key = request.code.ToString();
        var entry = _replies[key] as JsonObject;
        if (entry == null || entry["up"] == null && entry["by"] == null) return entry;
        if (entry["up"] != null)
        {
            var type = _UpType((string)entry["up"]);
            up = JsonSerializer.SerializeToNode(PackageConverter.PackageToObject(type, request), type, _json);
            lock (_lock)
            {
                if (!_ups.ContainsKey(key)) _ups[key] = new List<JsonNode>();
                _ups[key].Add(up);
            }
        }
        while (entry["cases"] is JsonObject cases && entry["by"] != null)
        {
            var by = (string)entry["by"];
            var value = by.StartsWith("$") ? _FillNode(JsonValue.Create(by), up) : _Field(up, by);
            string name = value == null ? "" : value.GetValueKind() == JsonValueKind.String ? (string)value : value.ToJsonString();
            var chosen = cases[name] as JsonObject;
            if (chosen == null) break;
            key += "/" + name;
            if (up != null) lock (_lock) (_ups.TryGetValue(key, out var kept) ? kept : _ups[key] = new List<JsonNode>()).Add(up);
            entry = chosen;
        }
        return entry;
    }

    private static Type _UpType(string name)
    {
        switch (name)
        {
            case "int": return typeof(int);
            case "short": return typeof(short);
            case "long": return typeof(long);
            case "byte": return typeof(byte);
            case "bool": return typeof(bool);
            case "string": return typeof(string);
        }
        foreach (var type in typeof(Command).Assembly.GetTypes())
            if (type.FullName == name || type.Name == name) return type;
        throw new Exception("world: no Up type " + name);
    }

    // a dotted path into a decoded request ("" = the whole value)
    private static JsonNode _Field(JsonNode node, string path)
    {
        if (path.Length == 0) return node;
        foreach (var part in path.Split('.'))
        {
            var obj = node as JsonObject;
            if (obj == null) return null;
            node = null;
            foreach (var kv in obj) if (string.Equals(kv.Key, part, StringComparison.OrdinalIgnoreCase)) node = kv.Value;
        }
        return node;
    }

    // a copy of a reply or push with each "$up.FIELD" / "$CODE.FIELD" string replaced by that field of the request
    private static JsonObject _Fill(JsonObject entry, JsonNode up)
    {
        return entry == null ? null : (JsonObject)_FillNode(entry, up);
    }

    private static JsonNode _FillNode(JsonNode node, JsonNode up)
    {
        if (node is JsonObject obj)
        {
            var r = new JsonObject();
            foreach (var kv in obj) r[kv.Key] = _FillNode(kv.Value, up);
            return r;
        }
        if (node is JsonArray arr)
        {
            var r = new JsonArray();
            foreach (var x in arr) r.Add(_FillNode(x, up));
            return r;
        }
        if (node is JsonValue v && v.GetValueKind() == JsonValueKind.String)
        {
            var s = (string)v;
            if (s.StartsWith("$"))
            {
                int bar = s.IndexOf('|');
                JsonNode fallback = bar < 0 ? null : JsonValue.Create(s.Substring(bar + 1));
                if (bar >= 0) s = s.Substring(0, bar);
                int dot = s.IndexOf('.');
                string name = dot < 0 ? s.Substring(1) : s.Substring(1, dot - 1);
                int dash = name.IndexOf('-'), back = 0;
                if (dash > 0 && int.TryParse(name.Substring(dash + 1), out back)) name = name.Substring(0, dash);
                JsonNode from = null;
                List<JsonNode> ups;
                if (name == "up") from = up;
                else if (int.TryParse(name.Split('/')[0], out _)) lock (_lock) from = _ups.TryGetValue(name, out ups) && back < ups.Count ? ups[ups.Count - 1 - back] : null;
                else return node.DeepClone();
                var value = from == null ? null : dot < 0 ? from : _Field(from, s.Substring(dot + 1));
                return value == null ? fallback : value.DeepClone();
            }
        }
        return node?.DeepClone();
    }

    // { "reply": X } | { "error": N } out of a world entry; successive replies advance per request (and case)
    private static JsonObject _NextEntry(string key, JsonObject entry)
    {
        if (entry == null) return null;
        var list = entry["replies"] as JsonArray;
        if (list == null || list.Count == 0) return entry;
        int n;
        lock (_lock)
        {
            _replyCount.TryGetValue(key, out n);
            _replyCount[key] = n + 1;
        }
        return new JsonObject { ["reply"] = list[Math.Min(n, list.Count - 1)]?.DeepClone() };
    }

    private static PackageIn _Reply(int code, int pkgIndex, JsonObject entry)
    {
        if (entry != null && entry["error"] != null) return new PackageIn(code, pkgIndex, (int)entry["error"]);
        var pkg = new PackageIn(code, pkgIndex, 0);
        if (entry == null || !entry.ContainsKey("reply")) return pkg;
        Type type;
        _downTypes.TryGetValue(code, out type);
        if (type == null)
        {
            Console.WriteLine("GameServer: code " + code + " has no Down type in the game's [Cmd] classes; reply sent empty");
            return pkg;
        }
        var down = entry["reply"] == null ? null : entry["reply"].Deserialize(type, _json);
        PackageConverter.ObjectToPackage(down, pkg);
        return pkg;
    }
}
