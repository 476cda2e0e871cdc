/*
 * Walks the seven-day activity panel: claiming rewards whose goals are reached, following a Go
 * button to the campaign and back, and switching days and tabs. Rows are found through Reward by
 * their task text, not by template index, because a claim reorders the list and moves a taken
 * reward below the open ones. Since the panel reopens where it was left, the tests that leave Day
 * 7's first tab return to it before closing, so the next test that opens the panel starts there.
 */
using UnityEngine;
using Xunit;

// Seven-day activity: a day's reward whose goal is reached (level 15 of 5) is claimed (35003); the server's update
// (35002) marks it taken and it goes below the rewards still open. A goal not reached yet goes where it is done (campaign
// battles: the campaign), and back: the seven-day panel again, then the whole town.
[Collection("game")]
public class SevenDayTests
{
    private readonly GameFixture _game;

    public SevenDayTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    /// <summary>
    /// Returns the first active row in the phalanx whose txtTask label equals task, or null while
    /// the list or such a row is not shown; callers poll it inside Expect, so null only means "not
    /// yet".
    /// </summary>
    private static GameObject Reward(string task)
    {
        GameObject list = GameFixture.Active("GUI_SevenDayActivity/scrollView/phalanx");
        if (list == null) return null;
        // Rows that are not active in the hierarchy are skipped, so only rows on screen can match.
        foreach (Transform item in list.transform)
            if (item.gameObject.activeInHierarchy && GameFixture.Text("GUI_SevenDayActivity/scrollView/phalanx/" + item.name + "/txtTask") == task)
                return item.gameObject;
        return null;
    }

    [Fact]
    public void AReachedRewardIsClaimedAndShowsTaken()
    {
        _game.Click("btnSevenDayActivity");
        GameFixture.Expect(() => Reward("Reach level 5") != null, "the reward shows");
        // 604800 s is exactly 7 days (7 × 86400); once any of that time has passed, the whole days
        // shown are 6, which is why only the prefix is checked.
        Assert.StartsWith("6d ", GameFixture.Text("GUI_SevenDayActivity/txtEndTime")); // the world's 604800 s left
        // The path is built from the row's current name, which holds only until the claim reorders
        // the list.
        string item = "GUI_SevenDayActivity/scrollView/phalanx/" + Reward("Reach level 5").name;
        Assert.Equal("Claim", GameFixture.Text(item + "/btnClaim/txtBtnClaim"));
        _game.Click(item + "/btnClaim");

        GameFixture.Expect(() => _game.requests.Contains(35003), "the claim is sent");
        // Reward is called again for each part because the claimed row changes name: no longer
        // being template0 shows that it moved down, and an active img_Mask shows that it is taken.
        GameFixture.Expect(() => Reward("Reach level 5") != null && Reward("Reach level 5").name != "template0"
            && GameFixture.Active("GUI_SevenDayActivity/scrollView/phalanx/" + Reward("Reach level 5").name + "/img_Mask") != null, "the reward shows taken, below the open ones");
        // A taken row no longer shows its claim button.
        Assert.Null(GameFixture.Active("GUI_SevenDayActivity/scrollView/phalanx/" + Reward("Reach level 5").name + "/btnClaim"));
        // the goal's other reward claimed after it: both stay taken
        _game.Click("GUI_SevenDayActivity/scrollView/phalanx/" + Reward("Reach level 10").name + "/btnClaim");
        GameFixture.Expect(() => GameFixture.Active("GUI_SevenDayActivity/scrollView/phalanx/" + Reward("Reach level 10").name + "/img_Mask") != null, "level 10 shows taken");
        // After the second reorder the level 5 row must still show its mask.
        Assert.NotNull(GameFixture.Active("GUI_SevenDayActivity/scrollView/phalanx/" + Reward("Reach level 5").name + "/img_Mask"));
        _game.Click("GUI_SevenDayActivity/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_SevenDayActivity") == null, "the town is back");
    }

    [Fact]
    public void AGoalsGoLeadsWhereItIsDoneAndBackToTheWholeTown()
    {
        _game.Click("btnSevenDayActivity");
        // The second tab lists the campaign goals.
        _game.Click("GUI_SevenDayActivity/btnActivityNList/btnActivity2");
        GameFixture.Expect(() => Reward("Win 3 campaign battles") != null, "the reward shows");
        string item = "GUI_SevenDayActivity/scrollView/phalanx/" + Reward("Win 3 campaign battles").name;
        // "Go" rather than "Claim" marks a goal that is not reached yet.
        Assert.Equal("Go", GameFixture.Text(item + "/btnClaim/txtBtnClaim"));
        _game.Click(item + "/btnClaim");
        // The campaign panel replaces the seven-day panel, and closing the campaign panel must
        // bring the seven-day panel back.
        GameFixture.Expect(() => GameFixture.Active("GUI_BattlePanel") != null && GameFixture.Active("GUI_SevenDayActivity") == null, "the campaign opens");
        _game.Click("GUI_BattlePanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_SevenDayActivity") != null, "the seven-day panel is back");
        // Going back to tab 1 means the next test that opens the panel starts on that tab.
        _game.Click("GUI_SevenDayActivity/btnActivityNList/btnActivity1");
        _game.Click("GUI_SevenDayActivity/btnClose");
        // The chat button and the right group are checked so that the whole town bar, not just the
        // panel's absence, is seen again.
        GameFixture.Expect(() => GameFixture.Active("GUI_SevenDayActivity") == null && GameFixture.Active("GUI_TownUIBar/btnChat") != null
            && GameFixture.Active("GUI_TownUIBar/goRight") != null, "the whole town is back");
    }

    [Fact]
    public void DayOnesTabsAndDaySevensHeroesListTheirGoals()
    {
        _game.Click("btnSevenDayActivity");
        _game.Click("GUI_SevenDayActivity/btnActivityNList/btnActivity3");
        GameFixture.Expect(() => Reward("Own 5 heroes") != null, "Day 7's heroes show their goal");
        Assert.Equal("2 / 5", GameFixture.Text("GUI_SevenDayActivity/scrollView/phalanx/" + Reward("Own 5 heroes").name + "/txtProgress"));
        _game.Click("GUI_SevenDayActivity/btnDayList/btnDay1");
        string[] goals = { "Reach level 10", "Win 1 campaign battles", "Own 2 heroes" };
        // Each pass clicks tab i + 1 and expects goals[i] and the tab name at the same index; all
        // three goals of Day 1 show Claim.
        for (int i = 0; i < 3; ++i)
        {
            _game.Click("GUI_SevenDayActivity/btnActivityNList/btnActivity" + (i + 1));
            // The lambda captures the loop variable, which works because Expect finishes polling
            // before ++i runs.
            GameFixture.Expect(() => Reward(goals[i]) != null, "Day 1's tab " + (i + 1) + " shows its goal");
            Assert.Equal("Day 1: " + new[] { "Level up", "Campaign", "Heroes" }[i], GameFixture.Text("GUI_SevenDayActivity/txtAcvityNameList/txtActivity" + (i + 1)));
            Assert.Equal("Claim", GameFixture.Text("GUI_SevenDayActivity/scrollView/phalanx/" + Reward(goals[i]).name + "/btnClaim/txtBtnClaim"));
        }
        // the panel opens again where it was left: back to Day 7's first tab
        _game.Click("GUI_SevenDayActivity/btnDayList/btnDay7");
        _game.Click("GUI_SevenDayActivity/btnActivityNList/btnActivity1");
        // Closing after Day 7's first tab is selected again lets the panel reopen where the other
        // tests expect it.
        _game.Click("GUI_SevenDayActivity/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_SevenDayActivity") == null, "the town is back");
    }
}
