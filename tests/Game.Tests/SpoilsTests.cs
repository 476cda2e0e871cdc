/*
 * xUnit builds a fresh class instance for each test, so the constructor enters the town and calls
 * GuildTests.CreateOnce before every test, whichever runs first. The GameFixture is the one shared
 * by every class in the "game" collection, so each test closes what it opened and ends with
 * GuildTests.Close, leaving the town for the next test. EnterTheTeamCopy and LeaveTheTeamCopy are
 * internal static, and the ranking and team battle tests reuse them. Screens are reached by slash
 * paths and list rows by their templateN index, so the asserts depend on the order in which rows
 * are filled.
 */
using Xunit;

// The team copy's spoils, from the town's guild button (the guild made by the first guild test): the chapter
// page's spoils button lists the spoils its turns drop; one applied for (30208) is marked and shows in its queue
// (30207); applying for another one while the first stands asks first. The leader's list of the spoils left, the
// records of the spoils given. The team battle's rules and a chapter's drops.
[Collection("game")]
public class SpoilsTests
{
    /// <summary>
    /// The shared collection fixture; any panel a test leaves open is still there for the next test
    /// in the collection.
    /// </summary>
    private readonly GameFixture _game;

    public SpoilsTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        // Called on every construction, so the guild the spoils belong to is in place whatever
        // order xUnit picks.
        GuildTests.CreateOnce(_game);
    }

    [Fact]
    public void ASpoilAppliedForStandsInItsQueue()
    {
        // The spoils button is reached from the team copy's map, so the test starts there.
        EnterTheTeamCopy(_game);
        _game.Click("btnSpoils");

        // Rows are read by index: template0 is Lina, template1 the magic scroll.
        string spoils = "GUI_SpoilsDistribution/scrollView/phalanx/";
        // Only the second row is waited for, and the plain asserts after it read the first row at
        // once, so they rely on both rows being filled by then.
        GameFixture.Expect(() => GameFixture.Text(spoils + "template1/txtSpoilName") == "Magic scroll", "the spoils show");
        Assert.Equal("Lina", GameFixture.Text(spoils + "template0/txtSpoilName"));
        // One application already stands before the tap, Brienne's, as the queue shows later, so
        // the hero's application becomes rank 2.
        Assert.Equal("1 applied", GameFixture.Text(spoils + "template0/detail1/txtApplyNum"));
        Assert.Equal("Apply", GameFixture.Text(spoils + "template0/btnApply/txtApply"));
        _game.Click(spoils + "template0/btnApply");
        // The label turning to Withdraw is the sign that the application went through, and only
        // then is 30208 looked for among the requests sent.
        GameFixture.Expect(() => GameFixture.Text(spoils + "template0/btnApply/txtApply") == "Withdraw", "the spoil is applied for");
        Assert.Contains(30208, _game.requests);
        Assert.Equal("Your rank: 2", GameFixture.Text(spoils + "template0/detail2/txtPlayerRank"));

        // A second Apply while Lina's application stands raises a question first, naming the
        // current spoil and its rank.
        _game.Click(spoils + "template1/btnApply");
        GameFixture.Expect(() => GameFixture.Text("GUI_Alert/label") == "You applied for Lina (rank 2). Apply for Magic scroll instead?", "the change is asked");
        _game.Click("GUI_Alert/btnCancel");
        GameFixture.Expect(() => GameFixture.Active("GUI_Alert") == null, "the question closes");
        // Cancel keeps the first application, so the second row still offers Apply.
        Assert.Equal("Apply", GameFixture.Text(spoils + "template1/btnApply/txtApply"));

        _game.Click(spoils + "template0/btnDetail");
        string queue = "GUI_SpoilApplicationQueuePanel/";
        // In the queue, Brienne is row 0 and the hero row 1, which matches the "Your rank: 2" read
        // on the spoils row.
        GameFixture.Expect(() => GameFixture.Text(queue + "scrollView/phalanx/template1/txtPlayerName") == "Hero", "the queue shows the application");
        Assert.Equal("2", GameFixture.Text(queue + "scrollView/phalanx/template1/txtRanking"));
        Assert.Equal("Brienne", GameFixture.Text(queue + "scrollView/phalanx/template0/txtPlayerName"));
        Assert.Equal("3 left", GameFixture.Text(queue + "txtSpoilNum"));
        // The queue's own button mirrors the row's Withdraw state for the same spoil.
        Assert.Equal("Withdraw", GameFixture.Text(queue + "btnApply/txtApply"));

        _game.Click(queue + "CancelBtn");
        // The queue is closed before the spoils panel, and the spoils panel must be gone before
        // LeaveTheTeamCopy presses the map's close button.
        _game.Click("GUI_SpoilsDistribution/CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_SpoilsDistribution") == null, "the spoils close");
        LeaveTheTeamCopy(_game);
    }

    // town → guild → team battle → the first chapter (opened first if it is not) → its map
    internal static void EnterTheTeamCopy(GameFixture _game)
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/btnTeamBattle");
        string chapter = "GUI_TeamBattleEntryPanel/phxTeamBattles/template0/";
        // Waits for any progress text, because its value decides the branch below.
        GameFixture.Expect(() => GameFixture.Text(chapter + "txtProgress") != null, "the team copies show");
        if (GameFixture.Text(chapter + "txtProgress") == "Not opened")
        {
            _game.Click(chapter + "btnEnter");
            _game.Click("GUI_Alert/btnOK");
            // The second tap on the same btnEnter has to come after "0%" shows; until then that
            // button opens the chapter rather than entering it.
            GameFixture.Expect(() => GameFixture.Text(chapter + "txtProgress") == "0%", "the chapter is opened");
        }
        _game.Click(chapter + "btnEnter");
        _game.Click("GUI_TeamBattleEntryAlert/btnEnter");
    }

    // the team copy's map → the guild → the town
    internal static void LeaveTheTeamCopy(GameFixture _game)
    {
        _game.Click("GUI_BattlePanel/btnClose");
        // Both conditions are needed: the map has gone, and the guild's close button is showing,
        // before the steps below run.
        GameFixture.Expect(() => GameFixture.Active("GUI_BattlePanel") == null && GameFixture.Active("GUI_GuildMainView/closeBtn") != null, "the guild is back");
        // The entry panel may or may not still be open under the map, so it is closed only when
        // its close button shows, and the helper works from either state.
        if (GameFixture.Active("GUI_TeamBattleEntryPanel/btnClose") != null) _game.Click("GUI_TeamBattleEntryPanel/btnClose");
        GuildTests.Close(_game);
    }

    [Fact]
    public void TheLeaderSeesTheSpoilsLeftByChapter()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/guildManagerBtn");
        _game.Click("GUI_GuildManagerPanel/btnDistibution");
        // The rows are of mixed kinds: template0 is a chapter header, and template1 and template2
        // are spoil items under it. The wait is on the last of them.
        string list = "GUI_ManualAllocationPanel/scrollView/phalanx/";
        GameFixture.Expect(() => GameFixture.Text(list + "template2/spoilItem/txtSpoilName") == "Magic scroll", "the spoils left show");
        Assert.Equal("Team copy", GameFixture.Text(list + "template0/chapterName/txtChapterName"));
        Assert.Equal("Lina", GameFixture.Text(list + "template1/spoilItem/txtSpoilName"));
        Assert.Equal("3 left", GameFixture.Text(list + "template1/spoilItem/txtSpoilNum"));
        _game.Click("GUI_ManualAllocationPanel/CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_ManualAllocationPanel") == null, "the allocation closes");
        // Closing order: the allocation panel, then the manager panel, then the guild.
        _game.Click("GUI_GuildManagerPanel/btnClose");
        GuildTests.Close(_game);
    }

    [Fact]
    public void TheSpoilsGivenShowWhoGaveThem()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/btnTeamBattle");
        _game.Click("GUI_TeamBattleEntryPanel/btnRecords");
        string records = "GUI_DistributionRecordPanel/scrollView/phalanx/";
        // Row 0 is a member's gift, so it shows the giver's name and the system label stays
        // hidden.
        GameFixture.Expect(() => GameFixture.Text(records + "template0/txtPlayerName") == "Brienne", "the records show");
        Assert.Equal("Given by Hero", GameFixture.Text(records + "template0/txtAllocatorName"));
        // A null from Active stands for a label that is not showing, as it does for closed panels
        // elsewhere.
        Assert.Null(GameFixture.Active(records + "template0/txtSystem"));
        // The second row, the system's gift, gets its own wait; there the opposite label shows,
        // and its reward count reads 2.
        GameFixture.Expect(() => GameFixture.Text(records + "template1/txtSystem") == "Given by the system", "the system's gift shows");
        Assert.Null(GameFixture.Active(records + "template1/txtAllocatorName"));
        Assert.Equal("2", GameFixture.Text(records + "template1/reward/numLabel"));
        _game.Click("GUI_DistributionRecordPanel/CancelBtn");
        _game.Click("GUI_TeamBattleEntryPanel/btnClose");
        // Both panels are closed first, then a single wait checks that both have gone.
        GameFixture.Expect(() => GameFixture.Active("GUI_DistributionRecordPanel") == null && GameFixture.Active("GUI_TeamBattleEntryPanel") == null, "the records close");
        GuildTests.Close(_game);
    }

    [Fact]
    public void TheTeamBattleShowsItsRulesAndAChaptersDrops()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/btnTeamBattle");
        _game.Click("GUI_TeamBattleEntryPanel/btnHelp");
        GameFixture.Expect(() => GameFixture.Text("GUI_RulePanel/txtRuleTitle") == "Team battle", "the rules show");
        _game.Click("GUI_RulePanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_RulePanel") == null, "the rules close");
        // Tapping the chapter's icon, not its enter button, opens the drop list.
        _game.Click("GUI_TeamBattleEntryPanel/phxTeamBattles/template0/imgIcon");
        string drops = "GUI_TeamBattleDropListPanel/goContent/";
        GameFixture.Expect(() => GameFixture.Text(drops + "txtChapterName") == "Team copy", "the chapter's drops show");
        // Drops are checked by the sprite names of their icons, since they carry no text.
        Assert.Equal("hero_10013", GameFixture.Active(drops + "phxItems/template0/imgIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("scroll_exp", GameFixture.Active(drops + "phxItems/template1/imgIcon").GetComponent<UISprite>().spriteName);
        _game.Click("GUI_TeamBattleDropListPanel/btnClose");
        _game.Click("GUI_TeamBattleEntryPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_TeamBattleDropListPanel") == null && GameFixture.Active("GUI_TeamBattleEntryPanel") == null, "the team battle closes");
        GuildTests.Close(_game);
    }
}
