/*
 * Tests a hero's advance and evolution from the hero detail, and enchanting from the enchanter
 * task. Each test first tries the action where it must fail, checking the refusal text and that
 * its request code was not sent, then does it with a hero or a material that qualifies. The
 * constructor enters town and opens the right bar only if its hero button is not already showing.
 * Coins are checked as exact balances: 352000 − 300000 for evolving gives 52000, and 352000 −
 * 40000 for enchanting gives 312000, so both tests start from 352000.
 */
using Xunit;

// Hero advance and evolution and enchanting, from the town's right bar and the hero detail.
[Collection("game")]
public class HeroAdvanceEnchantTests
{
    private readonly GameFixture _game;

    public HeroAdvanceEnchantTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        // The bar is toggled by its button, so it is clicked only when the hero button is absent.
        if (GameFixture.Active("GUI_TopRightBar/btnHero") == null) _game.Click("btnShowRightTownBar");
    }

    [Fact]
    public void AdvancingAHeroWhoseEquipmentsAreReadyShowsItsNewGrade()
    {
        _game.Click("btnHero");
        // HeroItem finds Axe's row by template id 10011 rather than by position in the list.
        _game.Click(HeroBackpackTests.HeroItem("getPhalanx", 10011));
        _game.Click("btnAdvance");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Every equipment must reach the hero's grade to advance.", "an advance without the equipments is refused");
        Assert.DoesNotContain(64010, _game.requests);

        // The pointer moves the detail to the next hero, Drow, whose equipment allows the advance.
        _game.Click("goRightPointer");
        GameFixture.Expect(() => GameFixture.Text("nameKuang/txtHeroName") == "Drow", "the next hero shows");
        _game.Click("btnAdvance");
        GameFixture.Expect(() => _game.requests.Contains(64010), "the advance is sent");
        GameFixture.Expect(() => GameFixture.Active("GUI_AdvanceSuccessPanel") != null, "the advance succeeds");
        Assert.Equal("frame_2", GameFixture.Active("currentHeroInfo/imgFrame").GetComponent<UISprite>().spriteName);
        Assert.Equal("Gust", GameFixture.Text("goNewKill/txtName"));
        // Drow is looked up by 10012, and her data must now hold grade 2.
        Assert.Equal(2, HeroManager.instance.GetHeroByPetid(10012).dynamicData.grade);
        _game.Click("GUI_AdvanceSuccessPanel/btnClose");
        _game.Click("GUI_HeroDetailedInfoPanel/btnClose");
        _game.Click("GUI_HeroPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_HeroPanel") == null, "the heroes close");
    }

    [Fact]
    public void EvolvingAHeroWithItsSoulStonesAndCoinsShowsItsNewStar()
    {
        _game.Click("btnHero");
        _game.Click(HeroBackpackTests.HeroItem("getPhalanx", 10011));
        _game.Click("btnEvolution");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Not enough soul stones.", "an evolution without the soul stones is refused");
        Assert.DoesNotContain(64011, _game.requests);

        _game.Click("goRightPointer");
        // Both labels must match at once: the detail shows Drow and her soul stones stand at 50/50
        // before she evolves.
        GameFixture.Expect(() => GameFixture.Text("nameKuang/txtHeroName") == "Drow" && GameFixture.Text("txtEvolutionPercent") == "50/50", "the next hero and her soul stones show");
        _game.Click("btnEvolution");
        GameFixture.Expect(() => GameFixture.Text("GUI_Alert/label") == "Evolving costs 300000 coins. Evolve?", "the evolution's cost is asked");
        _game.Click("GUI_Alert/btnOK");
        GameFixture.Expect(() => _game.requests.Contains(64011), "the evolution is sent");
        GameFixture.Expect(() => GameFixture.Active("GUI_EvolutionSuccessPanel") != null, "the evolution succeeds");
        // Stars are counted as the Phalanx's items, two before and three after, matching the star
        // of 3 checked in the hero data below.
        Assert.Equal(2, GameFixture.Active("perHeroInfo/phxStar").GetComponent<Basic.Managers.Phalanx>().items.Count);
        Assert.Equal(3, GameFixture.Active("currentHeroInfo/phxStar").GetComponent<Basic.Managers.Phalanx>().items.Count);
        Assert.Equal("(Strength +17.5)", GameFixture.Text("txtStrengthChange"));
        Assert.Equal(3, HeroManager.instance.GetHeroByPetid(10012).dynamicData.star);
        // The evolution uses up all of Drow's soul stones, counted here under goods id 10012.
        Assert.Equal(0, ItemManager.instance.GetGoodsNum(10012));
        Assert.Equal(52000, PlayerManager.me.playerCoin);
        _game.Click("GUI_EvolutionSuccessPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_EvolutionSuccessPanel") == null, "the success screen closes");
        _game.Click("GUI_HeroDetailedInfoPanel/btnClose");
        _game.Click("GUI_HeroPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_HeroPanel") == null, "the heroes close");
    }

    [Fact]
    public void EnchantingAnEquipmentWithAMaterialRaisesItsEnchantLevel()
    {
        _game.GoByTask("Enchanter");
        _game.Click("GUI_EnchantingPanel/heroPhoto");
        _game.Click(HeroBackpackTests.HeroItem("GUI_SelectHeroPanel/phalanx", 10011));
        GameFixture.Expect(() => GameFixture.Text("GUI_EnchantingPanel/txtHeroName") == "Axe", "the chosen hero shows");
        // equip2 is the second slot on screen, and the hero data below reads it as equips[1]
        // because the list counts from zero.
        _game.Click("equips/equip2/btnParent");
        GameFixture.Expect(() => GameFixture.Text("txtEquipLevel") == "Not enchanted", "the equipment shows");
        _game.Click("btnEnchanting");
        GameFixture.Expect(() => GameFixture.Text("txtNotice") == "No material chosen", "enchanting without material is refused");
        Assert.DoesNotContain(15537, _game.requests);

        // Opens the material list before its first entry is picked.
        _game.Click("txtBackPackDes");
        _game.Click("GUI_EnchantingPanel/phalanx/template0");
        GameFixture.Expect(() => GameFixture.Text("txtCost") == "40000", "the material's cost shows");
        _game.Click("btnEnchanting");
        GameFixture.Expect(() => _game.requests.Contains(15537), "the enchanting is sent");
        GameFixture.Expect(() => GameFixture.Text("txtEquipLevel") == "Enchant level 1", "the new enchant level shows");
        Assert.Equal(200, HeroManager.instance.GetHeroByPetid(10011).equips[1].dynamicData.enchantExp);
        // One material was spent, and two of goods 801 remain.
        Assert.Equal(2, ItemManager.instance.GetGoodsNum(801));
        GameFixture.Expect(() => PlayerManager.me.playerCoin == 312000, "the enchanting's cost is paid");
        _game.Click("GUI_EnchantingPanel/btnClose");
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_EnchantingPanel") == null && GameFixture.Active("GUI_TaskPanel") == null, "the enchanting closes");
    }
}
