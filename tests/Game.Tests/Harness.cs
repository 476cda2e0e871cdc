using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

// Runs the game the way the player does: the game server stand-in on a free loopback port with a test's own world,
// and engine frames paced in real time until a condition holds.
public static class Harness
{
    public static int StartServer(string worldJson)
    {
        // Port 0 has the OS pick a free loopback port. The probe is stopped at once so the game
        // server can bind that port itself.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string path = Path.Combine(Path.GetTempPath(), "world-" + port + ".json");
        // Every "$PORT" in the test's world becomes the chosen port.
        File.WriteAllText(path, worldJson.Replace("$PORT", port.ToString()));
        Thread server = new Thread(() => GameServerProgram.Main(new[] { path, "--port", port.ToString() })) { IsBackground = true };
        server.Start();
        // Up to 100 tries 50 ms apart, about five seconds, before the server counts as not
        // started.
        for (int i = 0; i < 100; i++)
        {
            try { using (new TcpClient("127.0.0.1", port)) return port; }
            catch (SocketException) { Thread.Sleep(50); }
        }
        throw new Exception("game server did not start");
    }

    public static bool RunUntil(Func<bool> done, float seconds = 10f)
    {
        // Time advances by the engine's frame time per step, not by the wall clock. The condition
        // is checked once more after the last frame.
        for (float t = 0; t < seconds; t += EngineHost.frameTime)
        {
            if (done()) return true;
            EngineHost.Step();
            Thread.Sleep(5);
        }
        return done();
    }
}
