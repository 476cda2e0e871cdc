/*
 * Follows hero 10011's soul stone sources from the hero detail. It checks the 0/50 counts and the
 * first source's turn, that a turn not open yet is refused with a hint, and that an open turn
 * replaces both the source and hero panels with the campaign. Closing the campaign returns to the
 * hero detail; the test then closes the detail and the hero panel to reach the town.
 */
using Xunit;

// The goods' sources: a hero's soul stones, from the hero's detail (GetSoulStonePanel): the campaign turns that
// drop them, a turn not open refused with its hint, an open one taken to the campaign.
[Collection("game")]
public class SoulStoneSourceTests
{
    private readonly GameFixture _game;

    public SoulStoneSourceTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        // The right bar's toggle is clicked only when the hero button is not shown.
        if (GameFixture.Active("GUI_TopRightBar/btnHero") == null) _game.Click("btnShowRightTownBar");
    }

    [Fact]
    public void TheSoulStonesSourcesShowAndAnOpenTurnLeadsToTheCampaign()
    {
        _game.Click("btnHero");
        // The item's path comes from HeroBackpackTests.HeroItem for hero id 10011 in the
        // getPhalanx list.
        _game.Click(HeroBackpackTests.HeroItem("getPhalanx", 10011));
        GameFixture.Expect(() => GameFixture.Active("GUI_HeroDetailedInfoPanel") != null, "the hero shows");
        Assert.Equal("0/50", GameFixture.Text("txtEvolutionPercent"));
        _game.Click("btnGetTheSoulTone");
        GameFixture.Expect(() => GameFixture.Text("GUI_GetSoulStone/txtHeroName") == "Axe", "the sources show");
        // The owned count 0 is wrapped in [FF0000] color markup, while the 50 needed stays plain.
        Assert.Equal("([FF0000]0[-]/50)", GameFixture.Text("GUI_GetSoulStone/txtSoulStoneNum"));
        Assert.Equal("Chapter 1, normal", GameFixture.Text("GUI_GetSoulStone/phalanx/template0/desc"));
        Assert.Equal("Not open yet", GameFixture.Text("GUI_GetSoulStone/phalanx/template1/sum"));
        // template1 is the row whose sum reads "Not open yet"; clicking it must only bring up the
        // hint.
        _game.Click("GUI_GetSoulStone/phalanx/template1");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Pass the turns before it first.", "the closed turn is refused");
        _game.Click("GUI_GetSoulStone/phalanx/template0");
        GameFixture.Expect(() => GameFixture.Text("GUI_BattlePanel/goTitle/labelTitle") == "Chapter 1: The Border Road", "the turn's chapter shows");
        // Both the source panel and the hero panel are gone while the campaign is shown.
        Assert.Null(GameFixture.Active("GUI_GetSoulStone"));
        Assert.Null(GameFixture.Active("GUI_HeroPanel"));
        _game.Click("GUI_BattlePanel/btnClose");
        // Up to 20 s are allowed for the way back from the campaign to the hero detail.
        GameFixture.Expect(() => GameFixture.Active("GUI_BattlePanel") == null && GameFixture.Active("GUI_HeroDetailedInfoPanel") != null, "the hero is back", 20f);
        _game.Click("GUI_HeroDetailedInfoPanel/btnClose");
        _game.Click("GUI_HeroPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_HeroPanel") == null, "the town is back");
    }
}
