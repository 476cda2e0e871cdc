using Xunit;

// J12 hero advance and J15 enchanting, from the town's right bar and the hero detail.
[Collection("game")]
public class HeroAdvanceEnchantTests
{
    private readonly GameFixture _game;

    public HeroAdvanceEnchantTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        if (GameFixture.Active("GUI_TopRightBar/btnHero") == null) _game.Click("btnShowRightTownBar");
    }

    [Fact]
    public void AdvancingAHeroWhoseEquipmentsAreReadyShowsItsNewGrade()
    {
        _game.Click("btnHero");
        _game.Click("getPhalanx/template0");
        _game.Click("btnAdvance");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Every equipment must reach the hero's grade to advance.", "an advance without the equipments is refused");
        Assert.DoesNotContain(64010, _game.requests);

        _game.Click("goRightPointer");
        GameFixture.Expect(() => GameFixture.Text("nameKuang/txtHeroName") == "Drow", "the next hero shows");
        _game.Click("btnAdvance");
        GameFixture.Expect(() => _game.requests.Contains(64010), "the advance is sent");
        GameFixture.Expect(() => GameFixture.Active("GUI_AdvanceSuccessPanel") != null, "the advance succeeds");
        Assert.Equal("frame_2", GameFixture.Active("currentHeroInfo/imgFrame").GetComponent<UISprite>().spriteName);
        Assert.Equal("Gust", GameFixture.Text("goNewKill/txtName"));
        Assert.Equal(2, HeroManager.instance.GetHeroByPetid(10012).dynamicData.grade);
        _game.Click("GUI_AdvanceSuccessPanel/btnClose");
        _game.Click("GUI_HeroDetailedInfoPanel/btnClose");
        _game.Click("GUI_HeroPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_HeroPanel") == null, "the heroes close");
    }
}
