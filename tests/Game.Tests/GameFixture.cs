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
    public string townName;
    public string townLevel;
    public int arrivedWith501, arrivedWith502, arrivedWith999;
    public int arrivalNotices;
    private bool _inTown;

    public GameFixture()
    {
        // Each run copies the game's resources to a folder named by its process id, so the
        // settings rewrite below touches only the copy and never the game's own files.
        string resources = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Copy(Path.Combine(EngineHost.resourcesPath), resources);
        string world = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json"));
        int port = Harness.StartServer(world);
        string config = Path.Combine(resources, "Config", "GameConfig.json");
        // The port is swapped only if the copied file holds exactly the text "port": 7000. Any
        // other spacing or value leaves the file unchanged.
        File.WriteAllText(config, File.ReadAllText(config).Replace("\"port\": 7000", "\"port\": " + port));
        // The resources path is switched only after the copy and the rewrite are done, and before
        // Boot, so the player reads the copy with this run's port.
        EngineHost.resourcesPath = resources;
        Player.Boot();
    }

    private static void Copy(string from, string to)
    {
        // Directories are made before any file is copied, because File.Copy needs the target
        // folder to exist. Replace swaps every occurrence of the source path inside each path.
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(from, to));
        // GetDirectories returns nothing for a source with no subfolders, so the root is created
        // on its own.
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            File.Copy(file, file.Replace(from, to), true);
    }

    public static GameObject Active(string path)
    {
        // Any exception from the lookup counts as "not shown", so callers only ever test for null.
        try { return Player.Find(path); }
        catch (Exception) { return null; }
    }

    public static string Text(string path)
    {
        GameObject go = Active(path);
        // This is null both when the object is absent and when it has no UILabel.
        UILabel label = go == null ? null : go.GetComponent<UILabel>();
        return label == null ? null : label.text;
    }

    // runs frames until the condition holds; a failure shows the screen
    public static void Expect(Func<bool> condition, string what, float seconds = 10f)
    {
        // RunUntil returns false when the time runs out. The message then carries the whole
        // screen, so a failure shows what was on it.
        Assert.True(Harness.RunUntil(condition, seconds), what + " (screen:\n" + Player.Show() + ")");
    }

    // a fight runs until done, the player tapping the "go on" tip between the waves
    public static void FightUntil(Func<bool> done, string what)
    {
        Expect(() =>
        {
            // The condition runs on every frame, so a tip that appears at any point is tapped
            // before done is checked.
            GameObject tip = Active("goNextTip");
            if (tip != null) UICamera.Click(tip);
            return done();
        }, what, 120f);
    }

    // clicks when the object is shown and, like a player, a moment later (a panel binds its buttons on its first
    // frame, and a popup takes no touches while it opens)
    public void Click(string path)
    {
        Expect(() => Active(path) != null, path + " is not shown");
        // A condition that is never true makes this a plain 0.3 s wait that still runs frames.
        Harness.RunUntil(() => false, 0.3f);
        // Click's result is the condition, so the click is retried on each frame until the object
        // takes it.
        Expect(() => Active(path) != null && UICamera.Click(Active(path)), path + " takes no click");
    }

    // the town's tasks (the right bar shown) → the named task's go
    public void GoByTask(string task)
    {
        // The right bar is opened only when its task button is not already shown.
        if (Active("GUI_TopRightBar/btnTask") == null) Click("btnShowRightTownBar");
        Click("btnTask");
        Expect(() => LotteryTests.Task(task) != null, "the task " + task + " shows");
        // The task row is looked up again here, because its name is needed to build the button's
        // path.
        Click("GUI_TaskPanel/scrollView/phalanx/" + LotteryTests.Task(task).name + "/btnRead");
    }

    // start screen → enter the last server (in maintenance: hint) → pick the other server → enter → role created → town
    public void EnterTown()
    {
        // The login runs once per fixture. Every test class calls this in its constructor.
        if (_inTown) return;
        // The handler is registered before the first click, so every request code sent from here
        // on lands in requests. Tests compare against it by index or by count.
        ProtocolManager.instance.RegistSendHandler(code => requests.Add(code));
        Assert.True(Harness.RunUntil(() => !string.IsNullOrEmpty(Text("GUI_Entry/server"))), "no server list");
        Click("btnEnter");
        Assert.True(Harness.RunUntil(() => Active("GUI_Hint") != null));
        hints.Add(Text("GUI_Hint/txtContent"));
        // Only after request 65000 has gone out does the fixed 2 s pause start.
        Assert.True(Harness.RunUntil(() => requests.Contains(65000)));
        Harness.RunUntil(() => false, 2f);
        Click("select");
        // template1 is the second row of the server list.
        Click("GUI_SelectServer/uiScrollView/ph/template1");
        Assert.True(Harness.RunUntil(() => Active("GUI_SelectServer") == null));
        shownServer = Text("GUI_Entry/server");
        Click("btnEnter");
        Assert.True(Harness.RunUntil(() => Active("GUI_TownUIBar") != null, 30f), "the town is not shown");
        // This wait is not asserted. If the name never fills in, the empty text is recorded.
        Harness.RunUntil(() => !string.IsNullOrEmpty(Text("GUI_TownUIBar/center/txtPlayerName")));
        townName = Text("GUI_TownUIBar/center/txtPlayerName");
        townLevel = Text("GUI_TownUIBar/center/txtPlayerLevel");
        // The goods counts are taken on arrival, before any test uses or buys goods.
        arrivedWith501 = ItemManager.instance.GetGoodsNum(501);
        arrivedWith502 = ItemManager.instance.GetGoodsNum(502);
        arrivedWith999 = ItemManager.instance.GetGoodsNum(999);
        // the notices shown on arriving: their pages counted, then closed
        Harness.RunUntil(() => Active("GUI_Notices") != null, 5f);
        GameObject notices = Active("GUI_Notices/scrollView/imgCenterOnChild/phalanx");
        // Without notices the count is 0 and nothing is clicked.
        arrivalNotices = notices == null ? 0 : notices.GetComponent<Basic.Managers.Phalanx>().items.Count;
        if (notices != null) Click("GUI_Notices/CancelBtn");
        // This passes at once when the notices never opened.
        Assert.True(Harness.RunUntil(() => Active("GUI_Notices") == null), "the notices do not close");
        // The flag is set only after every step succeeds. A failed login is tried again by the
        // next test's constructor.
        _inTown = true;
    }
}

/// <summary>
/// Tests in one xUnit collection share this single fixture and do not run in parallel with each
/// other.
/// </summary>
[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
