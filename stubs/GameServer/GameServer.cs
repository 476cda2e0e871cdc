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
    private static readonly Dictionary<int, int> _replyCount = new Dictionary<int, int>();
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
                    _Write(stream, _Reply(request.code, request.pkgIndex, _NextEntry(request.code)));
                    var pushes = _push[request.code.ToString()] as JsonArray;
                    if (pushes == null) continue;
                    foreach (var p in pushes)
                    {
                        int code = (int)p["code"];
                        _Write(stream, _Reply(code, 0, p.AsObject()));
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

    // { "reply": X } | { "error": N } out of a world entry; successive replies advance per request
    private static JsonObject _NextEntry(int code)
    {
        var entry = _replies[code.ToString()] as JsonObject;
        if (entry == null) return null;
        var list = entry["replies"] as JsonArray;
        if (list == null || list.Count == 0) return entry;
        int n;
        lock (_lock)
        {
            _replyCount.TryGetValue(code, out n);
            _replyCount[code] = n + 1;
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
