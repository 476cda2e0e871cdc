/*
 * Drives the arena reached through the town's Arena fighter task. It covers a challenge fought to
 * its reward and rank rise, buying fights until the diamonds run out, the fight records and their
 * replays, sharing a record to the world, and the rank board. _OpenArena waits for the rank label
 * before any tap. _CloseArena closes the arena and, if it is still open, the task list, so every
 * test ends back in the town.
 */
using System;
using UnityEngine;
using Xunit;

// Arena, reached as the town offers it: the task "Arena fighter" goes there.
[Collection("game")]
public class PVPTests
{
    private readonly GameFixture _game;

    public PVPTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    private void _OpenArena()
    {
        _game.GoByTask("Arena fighter");
        // The rank label counts as loaded once it is non-empty.
        GameFixture.Expect(() => GameFixture.Text("txtMyPVPRank") != "", "the arena shows my rank");
    }

    private void _CloseArena()
    {
        _game.Click("GUI_PVPPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_PVPPanel") == null, "the arena closes");
        // The task list may already be closed, so CancelBtn is tapped only when it is still
        // showing.
        if (GameFixture.Active("GUI_TaskPanel") != null) _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_TaskPanel") == null, "the town is back");
    }

    [Fact]
    public void AChallengeIsFoughtToItsResultAndTheRankChangesAsTheServerSays()
    {
        _OpenArena();
        _game.Click("btnPVPFight");
        _game.Click("firstPhalanx/template0");
        _game.Click("GUI_FormationPanel/btnFight");
        _game.Click("btnOK");
        GameFixture.Expect(() => GameFixture.Active("GUI_FormationPanel") == null && GameFixture.Text("txtMyPower") == "1200", "the team is set");

        // Aria fields her level-20 hero: Drow (35) joins Axe
        _game.Click("phalanx/template0/challengeBtn");
        // HeroItem finds hero 10012 in the formation's third list, so the tap picks that hero
        // wherever it sits.
        _game.Click(HeroBackpackTests.HeroItem("GUI_FormationPanel/uiScrollView/thirdPhalanx", 10012));
        _game.Click("GUI_FormationPanel/btnFight");
        GameFixture.Expect(() => _game.requests.Contains(22002), "the fight is asked");
        // Waits up to 120 seconds for the fight to play out before the reward's next button
        // appears.
        GameFixture.Expect(() => GameFixture.Active("GUI_CopyReward/goParent/buttonPart/btnExpeditionNext") != null, "the fight is won", 120f);
        Assert.Contains(22003, _game.requests);
        Assert.Equal("30", GameFixture.Text("phalanxItem/template0/txtCount"));
        _game.Click("btnExpeditionNext");

        // The rise of 17 places and the new rank of 101 are read from the screen after the fight.
        GameFixture.Expect(() => GameFixture.Text("GUI_RankPanel/num") == "Your best rank rose 17 places!", "the rank rise shows");
        Assert.Equal("101", GameFixture.Text("txtMyPVPRank"));
        _game.Click("GUI_RankPanel/Mask");
        _CloseArena();
    }

    [Fact]
    public void BuyingFightsWithoutEnoughDiamondsIsRefused()
    {
        int diamonds = PlayerManager.me.playerDiamond;
        _OpenArena();
        // btnBuyPVPCount is not always showing; btnChange is tapped first when it is hidden.
        if (GameFixture.Active("btnBuyPVPCount") == null) _game.Click("btnChange");
        _game.Click("btnBuyPVPCount");
        _game.Click("btnOK");
        // The first purchase succeeds and fills the fights to 5/5.
        GameFixture.Expect(() => GameFixture.Text("txtPvPRemainTime") == "5/5", "the fights are bought");

        _game.Click("btnChange");
        _game.Click("btnBuyPVPCount");
        // Counts 21006 requests before the second confirm; the count must not grow when the
        // purchase is refused.
        int asked = _game.requests.FindAll(c => c == 21006).Count;
        _game.Click("btnOK");
        GameFixture.Expect(() => GameFixture.Text("GUI_Alert/label") == "Not enough diamonds. Recharge now?", "the purchase is refused");
        Assert.Equal(asked, _game.requests.FindAll(c => c == 21006).Count);
        _game.Click("GUI_Alert/btnCancel");
        _CloseArena();
        // the world's purchase left 60 diamonds: the others' tests find the player as he came
        PlayerManager.me.playerDiamond = diamonds;
    }

    [Fact]
    public void EachFightRecordOpensItsOwnReplayWhichIsWatchedToItsEnd()
    {
        _OpenArena();
        _game.Click("btnFightRecord");
        string[] rivals = { "Aria", "Borin" }, results = { "Victory", "Defeat" };
        // Row i must name rivals[i], and its replay must show results[i] on the player's side.
        for (int i = 0; i < 2; ++i)
        {
            string row = "GUI_PVPFightRecordPanel/phalanx/template" + i + "/";
            GameFixture.Expect(() => GameFixture.Text(row + "txtPlayerName") == rivals[i], "the records list");
            _game.Click(row + "btnSelectRecord");
            GameFixture.Expect(() => GameFixture.Text("trsTeam2/txtPlayerName") == rivals[i], "the record's replay opens");
            Assert.Equal(results[i], GameFixture.Text("trsTeam1/txtFightResult"));
            // Only the first replay is closed here; the second stays open for btnWatch below.
            if (i == 0) _game.Click("GUI_FightRecordPanel/btnClose");
            // For i == 1 the condition holds at once, since that replay is left open.
            GameFixture.Expect(() => i == 1 || GameFixture.Active("GUI_FightRecordPanel") == null, "the replay closes");
        }
        _game.Click("btnWatch");
        // btnExit showing is taken as the replay's end, and the wait for it lasts up to 120
        // seconds.
        GameFixture.Expect(() => GameFixture.Active("GUI_FightRecordPanel/btnExit") != null, "the replay is watched to its end", 120f);
        _game.Click("GUI_FightRecordPanel/btnExit");
        GameFixture.Expect(() => GameFixture.Active("GUI_FightRecordPanel") == null && GameFixture.Active("GUI_PVPPanel") != null, "the arena is back");
        // The record list may not be showing after the replay, so it is closed only when found.
        if (GameFixture.Active("GUI_PVPFightRecordPanel") != null) _game.Click("GUI_PVPFightRecordPanel/btnClose");
        _CloseArena();
    }

    [Fact]
    public void ARecordIsSharedToTheWorldFromItsChooser()
    {
        _OpenArena();
        _game.Click("btnFightRecord");
        _game.Click("GUI_PVPFightRecordPanel/phalanx/template1/btnShare");
        // Counts 28001 sends before the world choice; exactly one more must follow the share.
        int sent = _game.requests.FindAll(c => c == 28001).Count;
        _game.Click("GUI_SeletcWorldOrGuildPanel/btnWorld");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Fight shared." && GameFixture.Active("GUI_SeletcWorldOrGuildPanel") == null, "the record is shared");
        Assert.Equal(sent + 1, _game.requests.FindAll(c => c == 28001).Count);
        _game.Click("GUI_PVPFightRecordPanel/btnClose");
        _CloseArena();
    }

    [Fact]
    public void TheRankBoardListsThePlayersOfTheReply()
    {
        _OpenArena();
        _game.Click("btnPVPRank");
        // Waits on the fourth row, then reads the first; template3's rank reads No. 92.
        GameFixture.Expect(() => GameFixture.Text("phx1PvP/template3/txtName") == "Cato", "the board lists the players");
        Assert.Equal("Zed", GameFixture.Text("phx1PvP/template0/txtName"));
        Assert.Equal("No. 92", GameFixture.Text("phx1PvP/template3/txtRank"));
        _game.Click("GUI_AllRankPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_AllRankPanel") == null, "the board closes");
        _CloseArena();
    }
}
