/*
 * Checks the guild expedition's level gate from both sides by changing the player's level in
 * memory. Below the gate the task only shows a hint. That test slices the requests list from the
 * length taken before the click, so only codes sent afterwards are checked. At the gate the test
 * opens the expedition and reads a closed boss's notice. It then fights an open boss through the
 * difficulty, turn and formation screens to its reward. The level is put back in a finally block,
 * so later tests that share the fixture still see level 15.
 */
using Basic.Managers;
using UnityEngine;
using Xunit;

// Guild expedition: it opens from level 20. The task "Prophecy" below that level gets the level hint (GotoCmd's
// check) and asks no chapter data (27000/27006); at level 20 the task opens it, a boss not out today gives its notice
// and a boss out today is fought to its reward (27002, 27003: the world's reward for that turn).
[Collection("game")]
public class GuildExpeditionTests
{
    private readonly GameFixture _game;

    public GuildExpeditionTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void TheProphecyTaskBelowItsLevelShowsTheHint()
    {
        if (GameFixture.Active("GUI_TopRightBar/btnTask") == null) _game.Click("btnShowRightTownBar");
        _game.Click("btnTask");
        GameFixture.Expect(() => LotteryTests.Task("Prophecy") != null, "the prophecy task shows");
        // The list length recorded here lets GetRange below look only at requests sent on or after
        // this click.
        int sent = _game.requests.Count;
        _game.Click("GUI_TaskPanel/scrollView/phalanx/" + LotteryTests.Task("Prophecy").name + "/btnRead");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Opens at level 20.", "the level hint shows");
        // Frames run for another half second, so that a panel or request following the hint has
        // time to appear before the checks for their absence.
        Harness.RunUntil(() => false, 0.5f);
        Assert.Null(GameFixture.Active("GUI_GuildExpedition"));
        Assert.DoesNotContain(27000, _game.requests.GetRange(sent, _game.requests.Count - sent));
        Assert.DoesNotContain(27006, _game.requests.GetRange(sent, _game.requests.Count - sent));
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_TaskPanel") == null, "the tasks close");
    }

    private static string Boss(string name)
    {
        // Searches the expedition's items for the one whose name label matches and returns the
        // path of its background button.
        foreach (GuildExpeditionItem item in GameFixture.Active("GUI_GuildExpedition/DragPanel/phxContent").GetComponentsInChildren<GuildExpeditionItem>())
            if (item._name.text == name) return "GUI_GuildExpedition/DragPanel/phxContent/" + item.name + "/btnBG";
        // With no match, it returns a path built from the name under the panel root; if that
        // object does not exist, Click fails its wait and reports the path.
        return "GUI_GuildExpedition/" + name;
    }

    [Fact]
    public void AProphecyBossIsFoughtToItsReward()
    {
        // the tests' role is of level 15: raised to 20 for this test, put back after
        PlayerManager.me.playerLevel = 20;
        // Setting the field alone changes only the value; dispatching UPDATE_PLAYER notifies
        // listeners of the new level.
        EventManager.instance.DispatchEvent(PlayerManager.instance, PlayerManager.UPDATE_PLAYER);
        try
        {
            _game.GoByTask("Prophecy");
            // a boss not out today tells in how many days it is (the world's number is 1, the chapter's 3)
            GameFixture.Expect(() => BookManager.instance.number == 1 && GameFixture.Active("GUI_GuildExpedition") != null, "the bosses of number 1 show");
            _game.Click(Boss("Prophecy"));
            // The expected 2 days equals the chapter's 3 minus the world's 1.
            GameFixture.Expect(() => GameFixture.Text("GUI_ActivityNoticePanel/txtOpenDay") == "Opens in 2 days.", "the notice shows");
            Assert.Equal("scroll_exp", GameFixture.Active("GUI_ActivityNoticePanel/phalanx/template0/pngIcon").GetComponent<UISprite>().spriteName);
            _game.Click("GUI_ActivityNoticePanel/Mask");
            GameFixture.Expect(() => GameFixture.Active("GUI_ActivityNoticePanel") == null, "the notice closes");
            _game.Click(Boss("Road of Stars"));
            GameFixture.Expect(() => GameFixture.Text("GUI_GuildExpeditionDetailsPanel/txtTitle") == "Road of Stars", "the boss's details show");
            Assert.Equal("Entries left today: 2", GameFixture.Text("GUI_GuildExpeditionDetailsPanel/leftToday"));
            _game.Click("btnDifficulty1");
            GameFixture.Expect(() => GameFixture.Text("GUI_BattleLevelPanel/txtLevelName") == "The Falling Star", "the turn shows");
            _game.Click("GUI_BattleLevelPanel/btnFight");
            CopyFightTests.ChooseTeam(_game);
            _game.Click("GUI_FormationPanel/btnFight");
            GameFixture.Expect(() => _game.requests.Contains(27002) && GameFixture.Active("GUI_DotaUI") != null, "the fight shows");
            // FightUntil taps the next-wave tip on each frame and waits up to 120 seconds for the
            // +600 coin label.
            GameFixture.FightUntil(() => GameFixture.Text("GUI_CopyReward/goParent/rewardPart/txtCoin") == "+600", "the boss is beaten and the coins show");
            // By the time the reward shows, 27003 must already be logged.
            Assert.Contains(27003, _game.requests);
            GameFixture.Expect(() => GameFixture.Text("GUI_CopyReward/goParent/itemPart/phalanxItem/template0/txtCount") == "2", "the scrolls show");
            Assert.Equal("scroll_exp", GameFixture.Active("GUI_CopyReward/goParent/itemPart/phalanxItem/template0/imgIcon").GetComponent<UISprite>().spriteName);
            _game.Click("GUI_CopyReward/goParent/buttonPart/btnExpeditionNext");
            _game.Click("GUI_GuildExpedition/btnClose");
            _game.Click("GUI_TaskPanel/CancelBtn");
            GameFixture.Expect(() => GameFixture.Active("GUI_GuildExpedition") == null && GameFixture.Active("GUI_TaskPanel") == null, "the town is back", 20f);
        }
        finally
        {
            // This runs even when an assertion above throws, so the level never stays at 20.
            PlayerManager.me.playerLevel = 15;
            EventManager.instance.DispatchEvent(PlayerManager.instance, PlayerManager.UPDATE_PLAYER);
        }
    }
}
