/*
 * Each test opens the treasure panel by tapping the 3-D building with Player.Tap, waits for the
 * title of one of the reply's mines, and leaves by the back button, so it starts and ends in the
 * town. _Pages reads the page count from the scroll view's AsynPhalanx, and _TeamHero reads the
 * first team photo's sprite, or null while no photo shows. Sends are checked in the fixture's
 * request list, either by presence or by counting one code before and after a tap. Only the
 * invitation test calls GuildTests.CreateOnce, and the occupy test accepts the invite answer given
 * both with and without a guild.
 */
using UnityEngine;
using Xunit;

// Treasure, from the town's treasure building: a mine team occupies a mine (the pages set again, one tap on the
// mine's invite answers once); a mine's team set again (reset) and confirmed stays on the mine; a mine found to plunder,
// its defenders (a plunder tapped and at once closed opens nothing), a plunder without energy bread that offers the bread
// for diamonds, and the plunder fought to its result; the defence records of the reply and a lost defence's reward taken.
[Collection("game")]
public class TreasureTests
{
    private readonly GameFixture _game;

    public TreasureTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    private void _OpenTreasure()
    {
        GameFixture.Expect(() => GameFixture.Active("holl/btnTreasure") != null, "the treasure building shows");
        // The never-true condition makes the game run the full 0.3 first; Player.Tap returns false
        // when the building is not hit, and the assert turns that into a failure.
        Harness.RunUntil(() => false, 0.3f);
        Assert.True(Player.Tap(GameFixture.Active("holl/btnTreasure")), "the treasure building is not on screen");
        // Either mine title counts as the panel having opened; a test that needs a particular one
        // waits for it itself.
        GameFixture.Expect(() => GameFixture.Text("GUI_TreasurePanel/txtTitle") == "Copper Hill" || GameFixture.Text("GUI_TreasurePanel/txtTitle") == "Sage Spring", "the mines of the reply show");
    }

    private void _CloseTreasure()
    {
        _game.Click("GUI_TreasurePanel/btnBack");
        GameFixture.Expect(() => GameFixture.Active("GUI_TreasurePanel") == null, "the town is back");
    }

    private static int _Pages()
    {
        // The page count is the number of items the AsynPhalanx holds; after an occupation it is
        // expected to be 3.
        return GameFixture.Active("GUI_TreasurePanel/scrollView/Child").GetComponent<Basic.Managers.AsynPhalanx>().items.Count;
    }

    [Fact]
    public void AMineTeamOccupiesTheChosenMine()
    {
        _OpenTreasure();
        _game.Click("btnMine");
        _game.Click("btnExpMine");
        Assert.Equal("Sage Spring", GameFixture.Text("GUI_TreasureTypePanel/phalanx/template0/txtName"));
        // Sage Spring is the first exp mine, offering 30/h before any team is on it.
        Assert.Equal("30/h", GameFixture.Text("GUI_TreasureTypePanel/phalanx/template0/txtSpeed"));
        _game.Click("GUI_TreasureTypePanel/phalanx/template0/btnOccupy");
        // Axe guards the gold mine (busy); Drow (35) joins
        _game.Click(HeroBackpackTests.HeroItem("GUI_TreasureFormationPanel/uiScrollView/thirdPhalanx", 10012));
        _game.Click("GUI_TreasureFormationPanel/btnFight");
        // The confirmation may or may not come, so OK is tapped only when it shows.
        if (GameFixture.Active("GUI_Alert/btnOK") != null) _game.Click("GUI_Alert/btnOK");

        GameFixture.Expect(() => _game.requests.Contains(39008), "the mine team is sent");
        // Both the page count and the title are waited for, so the occupied mine is the one on
        // screen.
        GameFixture.Expect(() => _Pages() == 3 && GameFixture.Text("GUI_TreasurePanel/txtTitle") == "Sage Spring", "the occupied mine shows");
        GameFixture.Expect(() => GameFixture.Active("GUI_TreasureFormationPanel") == null, "the mine team closes");
        // the offered base speed and the team's power (1100 at 2.5 %): as TreasureMineTeamPanel computes it
        Assert.Equal("57/h", GameFixture.Text("GUI_TreasurePanel/scrollView/Child/template0/MineItem/txtSpeed"));
        // the mine pages were set again: one tap on invite answers once (no guild: one hint; in a guild: the invitation)
        _game.Click("GUI_TreasurePanel/scrollView/Child/template0/MineItem/btnInvite1");
        GameFixture.Expect(() => GameFixture.Active("GUI_TreasureInviteAlert") != null || GameFixture.Text("GUI_Hint/txtContent") == "Join a guild to invite its members.", "one tap on invite answers once");
        if (GameFixture.Active("GUI_TreasureInviteAlert") != null) _game.Click("GUI_TreasureInviteAlert/btnCancel");
        // Both the alert and the hint must be gone, so no answer is left on screen after the
        // single tap.
        GameFixture.Expect(() => GameFixture.Active("GUI_TreasureInviteAlert") == null && GameFixture.Active("GUI_Hint") == null, "the answer goes");
        _CloseTreasure();
    }

    [Fact]
    public void AMinesTeamConfirmedAgainStaysOnTheMine()
    {
        _OpenTreasure();
        string mine = "GUI_TreasurePanel/scrollView/Child/template0/MineItem/";
        _game.Click(mine + "btnHero");
        GameFixture.Expect(() => _TeamHero() != null, "the mine's team shows");
        // The photo's sprite is kept to compare after the team is confirmed again.
        string hero = _TeamHero();
        _game.Click("GUI_TreasureMineTeamPanel/btnReset");
        GameFixture.Expect(() => GameFixture.Active("GUI_TreasureFormationPanel") != null, "the mine's team is asked again");
        // Counts the 39009 codes already sent, so the wait below needs exactly one more; with 2
        // sent before, it waits for 3.
        int sent = _game.requests.FindAll(c => c == 39009).Count;
        _game.Click("GUI_TreasureFormationPanel/btnFight");
        _game.Click("GUI_Alert/btnOK");

        GameFixture.Expect(() => _game.requests.FindAll(c => c == 39009).Count == sent + 1, "the mine's team is sent");
        // Both the team panel and the formation must close once the confirmation is sent.
        GameFixture.Expect(() => GameFixture.Active("GUI_TreasureMineTeamPanel") == null && GameFixture.Active("GUI_TreasureFormationPanel") == null, "the team closes");
        _game.Click(mine + "btnHero");
        GameFixture.Expect(() => GameFixture.Active("GUI_TreasureMineTeamPanel") != null, "the mine's team shows again");
        // The same hero's photo shows, so the reset and confirm kept the team on the mine.
        Assert.Equal(hero, _TeamHero());
        _game.Click("GUI_TreasureMineTeamPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_TreasureMineTeamPanel") == null, "the team closes");
        _CloseTreasure();
    }

    private static string _TeamHero()
    {
        GameObject photo = GameFixture.Active("GUI_TreasureMineTeamPanel/Contain/template0/imgHeroIcon");
        // Returning null while the photo is missing lets the caller use it directly as a wait
        // condition.
        return photo == null ? null : photo.GetComponent<UISprite>().spriteName;
    }

    [Fact]
    public void APlunderWithoutEnergyBreadOffersBreadAndThenIsFoughtToItsResult()
    {
        _OpenTreasure();
        _game.Click("btnFind");
        // btnFind brings up a mine to plunder, Gold Vein.
        GameFixture.Expect(() => GameFixture.Text("GUI_TreasurePanel/txtTitle") == "Gold Vein", "the mine found shows");
        _game.Click("btnDefHero1");
        Assert.Equal("Vex", GameFixture.Text("GUI_TreasureDefTeamPanel/txtName"));
        // plunder tapped and the team closed before the answer: the answer opens nothing
        _game.Click("btnPlunder");
        // The close is sent right after the plunder tap with no wait between them, so the
        // plunder's reply arrives with the team already closed; UICamera.Click must report the
        // close as taken.
        Assert.True(UICamera.Click(GameFixture.Active("GUI_TreasureDefTeamPanel/btnClose")), "the team takes no close");
        // RunUntil must run out its 2 without the bread panel appearing; a true result would mean
        // the plunder carried on after the close.
        Assert.False(Harness.RunUntil(() => GameFixture.Active("GUI_ExchangeEnergyBread") != null, 2f), "the closed team's plunder goes on");
        _game.Click("btnDefHero1");
        // The team is opened again and plunder tapped, this time left open for the reply.
        _game.Click("btnPlunder");

        GameFixture.Expect(() => GameFixture.Active("GUI_ExchangeEnergyBread") != null, "a plunder without bread offers bread");
        // With no bread, the reply offers the exchange and opens no formation.
        Assert.Null(GameFixture.Active("GUI_TreasureFormationPanel"));
        _game.Click("btn_buy");
        // One purchase is expected to show 6/10 bread and 1 of the 3 daily exchanges used.
        GameFixture.Expect(() => GameFixture.Text("txtBreadNum") == "6/10" && GameFixture.Text("txt_content") == "Exchanged today: 1/3", "the bread is bought");
        _game.Click("btn_close");

        _game.Click("btnPlunder");
        // Plunder is tapped again after the purchase, and now it asks for a team.
        GameFixture.Expect(() => GameFixture.Active("GUI_TreasureFormationPanel") != null, "the plunder team is asked");
        // its heroes are of level 35 and up: Axe (12) is refused, Drow (35) joins
        _game.Click(HeroBackpackTests.HeroItem("GUI_TreasureFormationPanel/uiScrollView/firstPhalanx", 10011));
        // The hint's text is the only check of the refusal.
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "This hero's level is too low for the mines.", "a hero under level 35 is refused");
        _game.Click(HeroBackpackTests.HeroItem("GUI_TreasureFormationPanel/uiScrollView/thirdPhalanx", 10012));
        _game.Click("GUI_TreasureFormationPanel/btnFight");
        _game.Click("GUI_Alert/btnOK");

        GameFixture.Expect(() => _game.requests.Contains(39005), "the plunder fight is asked");
        // The fight gets a 120 wait, and the win is judged by the expedition next button showing.
        GameFixture.Expect(() => GameFixture.Active("GUI_CopyReward/goParent/buttonPart/btnExpeditionNext") != null, "the plunder is won", 120f);
        Assert.Contains(39006, _game.requests);
        // the plunder brings resources, no goods: no item slot shows
        Assert.Null(GameFixture.Active("GUI_CopyReward/goParent/itemPart/phalanxItem/template"));
        _game.Click("btnExpeditionNext");
        // Next must leave the battle scene, with GUI_DotaUI gone, and show the plunder result of
        // 300 main resource, with 20 of the second kind.
        GameFixture.Expect(() => GameFixture.Active("GUI_DotaUI") == null && GameFixture.Text("PlunderItem/winObj/txtMainNum") == "300", "the plundered resources show", 20f);
        Assert.Equal("20", GameFixture.Text("PlunderItem/winObj/txtSubNum"));
        _game.Click("PlunderItem/winObj");
        // Tapping the win object takes the plunder, and its item goes away.
        GameFixture.Expect(() => GameFixture.Active("PlunderItem") == null, "the plunder is taken");
        _CloseTreasure();
    }

    [Fact]
    public void AMinesInvitationGoesToTheGuildMembersChosen()
    {
        // With a guild, the invite answer is the invitation alert, not the hint the occupy test
        // may get.
        GuildTests.CreateOnce(_game);
        _OpenTreasure();
        _game.Click("GUI_TreasurePanel/scrollView/Child/template0/MineItem/btnInvite1");
        // The invitation starts out addressed to all guild members.
        GameFixture.Expect(() => GameFixture.Text("GUI_TreasureInviteAlert/txtMember") == "All guild members", "the invitation opens");
        _game.Click("GUI_TreasureInviteAlert/btnChange");
        GameFixture.Expect(() => GameFixture.Text("DragPanel/Container/template1/txtName") == "Brienne", "the guild's members show");
        _game.Click("DragPanel/Container/template1/btnToggle");
        // All members start chosen; toggling Brienne's row leaves a count of 1, and the alert then
        // names the hero alone.
        GameFixture.Expect(() => GameFixture.Text("GUI_TreasureInvitePanel/txtInviteNum") == "1", "one member is left chosen");
        _game.Click("GUI_TreasureInvitePanel/btnComfirm");
        GameFixture.Expect(() => GameFixture.Text("GUI_TreasureInviteAlert/txtMember") == "Hero", "the invitation names the member chosen");
        // Counted before the confirm, so exactly one more 28001 must appear once the alert has
        // closed.
        int sent = _game.requests.FindAll(c => c == 28001).Count;
        _game.Click("GUI_TreasureInviteAlert/btnConfirm");
        GameFixture.Expect(() => GameFixture.Active("GUI_TreasureInviteAlert") == null, "the invitation is sent");
        Assert.Equal(sent + 1, _game.requests.FindAll(c => c == 28001).Count);
        _CloseTreasure();
    }

    [Fact]
    public void TheDefenceRecordsListTheReplysRecordsAndALostDefencesRewardIsTaken()
    {
        _OpenTreasure();
        _game.Click("btnRecord");
        // The wait is on the first record's name; the plain asserts after it read both rows at
        // once.
        GameFixture.Expect(() => GameFixture.Text("GUI_TreasureRecordPanel/Draggable/Container/template0/txtPlayerName") == "Vex", "the records of the reply show");
        Assert.Equal("Lost", GameFixture.Text("Container/template0/txtWinOrLose"));
        Assert.Equal("120", GameFixture.Text("Container/template0/rewardlist/txtMainNum"));
        Assert.Equal("Won", GameFixture.Text("Container/template1/txtWinOrLose"));
        // The lost defence has a reward button, and the won one has none.
        Assert.Null(GameFixture.Active("Container/template1/btnReward"));
        _game.Click("Container/template0/btnReward");
        // The reward box is expected to show 1 energy bread.
        GameFixture.Expect(() => GameFixture.Text("GUI_TreasureDefRewardAlert/txtBreadNum") == "1", "the reward box shows its energy bread");
        _game.Click("GUI_TreasureDefRewardAlert/btnConfirm");
        GameFixture.Expect(() => GameFixture.Active("Container/template0/btnReward") == null, "the reward is taken");
        // The reward button vanishing marks the reward taken, and only then is 39011 looked for
        // among the sent requests.
        Assert.Contains(39011, _game.requests);
        _game.Click("GUI_TreasureRecordPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_TreasureRecordPanel") == null, "the records close");
        _CloseTreasure();
    }
}
