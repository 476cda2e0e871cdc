using System;
using System.Collections.Generic;
using System.IO;
using Basic.Managers;
using UnityEngine;
using Xunit;

// The whole game, started once for all tests as the README starts it: the game server stand-in with the tests' world
// (world.json beside the tests) and the player's boot object. The settings file is the game's own, with the port of
// this run's server. The first test that needs it logs in through the start screens and records what it saw.
public class GameFixture
{
    public readonly List<string> hints = new List<string>();
    public readonly List<int> requests = new List<int>();
    public string shownServer;
    private bool _inTown;

    public GameFixture()
    {
        string resources = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Copy(Path.Combine(EngineHost.resourcesPath), resources);
        string world = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json"));
        int port = Harness.StartServer(world);
        string config = Path.Combine(resources, "Config", "GameConfig.json");
        File.WriteAllText(config, File.ReadAllText(config).Replace("\"port\": 7000", "\"port\": " + port));
        EngineHost.resourcesPath = resources;
        Player.Boot();
    }

    private static void Copy(string from, string to)
    {
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(from, to));
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            File.Copy(file, file.Replace(from, to), true);
    }

    public static GameObject Active(string path)
    {
        try { return Player.Find(path); }
        catch (Exception) { return null; }
    }

    public static string Text(string path)
    {
        GameObject go = Active(path);
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    public void Click(string path)
    {
        Assert.True(Harness.RunUntil(() => Active(path) != null), path + " is not shown");
        UICamera.Click(Player.Find(path));
    }

    // start screen → enter the last server (in maintenance: hint) → pick the other server → enter → role created → town
    public void EnterTown()
    {
        if (_inTown) return;
        _inTown = true;
        ProtocolManager.instance.RegistSendHandler(code => requests.Add(code));
        Click("btnEnter");
        Assert.True(Harness.RunUntil(() => Active("GUI_Hint") != null));
        hints.Add(Text("GUI_Hint/txtContent"));
        Click("select");
        Click("GUI_SelectServer/uiScrollView/ph/template1");
        Assert.True(Harness.RunUntil(() => Active("GUI_SelectServer") == null));
        shownServer = Text("GUI_Entry/server");
        Click("btnEnter");
        Assert.True(Harness.RunUntil(() => Active("GUI_TownUIBar") != null, 30f), "the town is not shown");
    }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
