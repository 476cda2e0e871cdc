/*
 * Tests hero development and the backpack through their panels, each opened from the town's right
 * bar, which the constructor shows when its hero button is absent. HeroItem finds a hero's row in
 * any hero list by template id, and the advance and enchant tests use it too. Checks read labels,
 * sprites, the managers' data and the request codes in _game.requests. Most tests end by closing
 * the detail and hero panels and waiting until no hero panel is active. The exact balances point
 * to one start: 351900 after a 100-coin forge and 352020 after a 20-coin sale both come from
 * 352000, while 380 after a 500-diamond skin and 870 after 10 diamonds both come from 880.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Heroes and backpack, from the town's right bar.
[Collection("game")]
public class HeroBackpackTests
{
    private readonly GameFixture _game;

    public HeroBackpackTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        if (GameFixture.Active("GUI_TopRightBar/btnHero") == null) _game.Click("btnShowRightTownBar");
    }

    [Fact]
    public void FeedingAnExpPotionRaisesTheHerosExperience()
    {
        _game.Click("btnHero");
        _game.Click(HeroItem("getPhalanx", 10011));
        // One potion takes 400/1200 to 500/1200, 100 experience, without reaching the 1200 shown.
        GameFixture.Expect(() => GameFixture.Text("txtExperience") == "400/1200", "the hero's experience shows");
        _game.Click("btnExperienceUp");
        _game.Click("potion1");
        _game.Click("GUI_ExperiencePanel/close");

        // The request is awaited after the experience panel has closed, not right after the potion
        // click.
        GameFixture.Expect(() => _game.requests.Contains(15550), "the potions fed are sent");
        GameFixture.Expect(() => GameFixture.Text("txtExperience") == "500/1200", "the new experience shows");
        _game.Click("GUI_HeroDetailedInfoPanel/btnClose");
        _game.Click("GUI_HeroPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_HeroPanel") == null, "the heroes close");
    }

    // Axe's armor (slot 3) forged from a magic scroll for 100 coins, then worn
    [Fact]
    public void AForgedEquipmentIsTheOneAskedForAndIsWornInItsSlot()
    {
        _game.Click("btnHero");
        _game.Click(HeroItem("getPhalanx", 10011));
        // Slot 3 on screen is read in the hero data as equipGrades[2], counted from zero.
        _game.Click("btnEquitMent/equip3");
        _game.Click("GUI_Forging_1/forgingBtn");
        GameFixture.Expect(() => ItemManager.instance.GetGoodsNum(1103) == 1, "the armor is forged");
        GameFixture.Expect(() => GameFixture.Text("txtPlayerCoin") == "351900", "the forge's cost is paid");
        // The second forge screen puts the forged armor on, which leaves none of goods 1103.
        _game.Click("GUI_Forging_2/forgingBtn");
        GameFixture.Expect(() => HeroManager.instance.GetHeroByPetid(10011).dynamicData.equipGrades[2] == 1, "the armor is worn");
        Assert.Equal(0, ItemManager.instance.GetGoodsNum(1103));
        // Once the armor is worn, the slot's state text is gone.
        Assert.Null(GameFixture.Active("EquitTextState/stateText3"));
        _game.Click("GUI_HeroDetailedInfoPanel/btnClose");
        _game.Click("GUI_HeroPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_HeroPanel") == null, "the heroes close");
    }

    // Axe's amulet (slot 6) needs ten stamina potions: the potion tapped shows the campaign turn it drops in (1-2)
    [Fact]
    public void AMaterialTheForgeLacksShowsTheTurnsItDropsIn()
    {
        _game.Click("btnHero");
        _game.Click(HeroItem("getPhalanx", 10011));
        _game.Click("btnEquitMent/equip6");
        // The stamina potion is the second material, template1.
        _game.Click("GUI_Forging_1/goForgingSection/materialItemsPhalanx/template1");
        GameFixture.Expect(() => GameFixture.Text("GUI_Forging_1/forgingEquipmentName") == "Stamina potion", "the material shows");
        Assert.Equal("1-2 The Bandit Camp", GameFixture.Text("dungepnPhalanx/template0/name"));
        Assert.Equal("Chapter 1, normal", GameFixture.Text("dungepnPhalanx/template0/desc"));
        // The first close goes back from the material to the amulet, and the second closes the
        // forge.
        _game.Click("GUI_Forging_1/closeBtn");
        GameFixture.Expect(() => GameFixture.Text("GUI_Forging_1/forgingEquipmentName") == "Amulet", "the amulet is back");
        _game.Click("GUI_Forging_1/closeBtn");
        _game.Click("GUI_HeroDetailedInfoPanel/btnClose");
        _game.Click("GUI_HeroPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_HeroPanel") == null && GameFixture.Active("GUI_Forging_1") == null, "the heroes close");
    }

    // Axe's detail tab: his introduction and his strength growth at his two stars (29 / 10), closed by the tab again
    [Fact]
    public void TheDetailTabShowsTheHerosIntroductionAndGrowthAndCloses()
    {
        _game.Click("btnHero");
        _game.Click(HeroItem("getPhalanx", 10011));
        _game.Click("btnDetaild");
        GameFixture.Expect(() => GameFixture.Text("GUI_OneHeroDetailPanel/txtHeroIntroduce") == "A warrior whose axe cleaves the foes before him.", "the detail opens");
        // Only the first line of the property text is checked, and its colour tags are part of the
        // label's text.
        Assert.StartsWith("Strength growth[f16a2e]：[-][d0c6b8]2.9[-]\n", GameFixture.Text("GUI_OneHeroDetailPanel/txtHeroProperty"));
        // The same tab button that opened the detail closes it.
        _game.Click("btnDetaild");
        GameFixture.Expect(() => GameFixture.Active("GUI_OneHeroDetailPanel") == null, "the detail closes");
        _game.Click("GUI_HeroDetailedInfoPanel/btnClose");
        _game.Click("GUI_HeroPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_HeroPanel") == null, "the heroes close");
    }

    // Drow's skin (500 diamonds) bought: the diamonds pay, the skin unlocks, and tapped it is worn
    [Fact]
    public void ABoughtSkinUnlocksAndIsWorn()
    {
        _game.Click("btnHero");
        _game.Click(HeroItem("getPhalanx", 10012));
        _game.Click("changeSkinBtn");
        _game.Click("GUI_SkinChangePanel/mainView/skinView/LockSkin/buyBtn");
        // The buy request and the new diamond count are waited for together.
        GameFixture.Expect(() => _game.requests.Contains(64059) && GameFixture.Text("txtPlayerDiamond") == "380", "the diamonds pay");
        GameFixture.Expect(() => GameFixture.Text("skinView/unLockSkin/skinState") == "Not worn", "the skin unlocks");
        // Tapping the unlocked skin wears it, and the hero data then names skin 100121.
        _game.Click("skinView");
        GameFixture.Expect(() => GameFixture.Text("skinView/unLockSkin/skinState") == "Worn", "the skin is worn");
        Assert.Equal(100121, HeroManager.instance.GetHeroByPetid(10012).dynamicData.UseSkin);
        _game.Click("GUI_HeroDetailedInfoPanel/btnClose");
        _game.Click("GUI_HeroPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_HeroPanel") == null && GameFixture.Active("GUI_SkinChangePanel") == null, "the heroes close");
    }

    // Drow's first skill levelled until the points are used up; "+" once more offers ten points for diamonds (VIP 2 may
    // buy them): bought, the diamonds pay, the points come back and the skill levels again
    [Fact]
    public void SkillPointsUsedUpAreBoughtForDiamondsAndLevelASkill()
    {
        _game.Click("btnHero");
        _game.Click(HeroItem("getPhalanx", 10012));
        _game.Click("btnSkillUp");
        GameFixture.Expect(() => GameFixture.Text("GUI_SkillPanel/ableAdd") == "10", "the skill points show");
        // Ten taps spend the ten points, one point each.
        for (int i = 0; i < 10; ++i) _game.Click("GUI_SkillPanel/phalanx/template0/add");
        GameFixture.Expect(() => GameFixture.Text("GUI_SkillPanel/ableAdd") == "0", "the points are used up");
        // The level is read before the extra tap, so the single tap after the purchase can be
        // checked as exactly one level.
        int level = HeroManager.instance.GetHeroByPetid(10012).dynamicData.skillLvs[0];
        // With no points left, the eleventh tap offers points for diamonds instead of raising the
        // level.
        _game.Click("GUI_SkillPanel/phalanx/template0/add");
        GameFixture.Expect(() => GameFixture.Text("GUI_ExchangeSkillPanel/text") == "Buy 10 skill points for 10 diamonds?", "the points are offered");
        _game.Click("GUI_ExchangeSkillPanel/btnBuy");
        GameFixture.Expect(() => _game.requests.Contains(64015) && GameFixture.Text("txtPlayerDiamond") == "870", "the diamonds pay");
        GameFixture.Expect(() => GameFixture.Text("GUI_SkillPanel/ableAdd") == "10", "the bought points show");
        _game.Click("GUI_SkillPanel/phalanx/template0/add");
        GameFixture.Expect(() => GameFixture.Text("GUI_SkillPanel/ableAdd") == "9", "a point is used");
        Assert.Equal(level + 1, HeroManager.instance.GetHeroByPetid(10012).dynamicData.skillLvs[0]);
        _game.Click("GUI_HeroDetailedInfoPanel/btnClose");
        _game.Click("GUI_HeroPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_HeroPanel") == null && GameFixture.Active("GUI_SkillPanel") == null, "the heroes close");
    }

    [Fact]
    public void SellingAGoodsPaysItsPriceAndLowersItsCount()
    {
        _game.Click("btnBackPack");
        _game.Click("GUI_BackPack/consumableBtn");
        BackPackItemSlot potion = null;
        // The Expect condition stores the slot it finds in potion, so once the condition holds,
        // potion is the stamina potion's slot wherever the backpack placed it.
        GameFixture.Expect(() => (potion = Array.Find(GameFixture.Active("GUI_BackPack/mainScrollView/phalanx").GetComponentsInChildren<BackPackItemSlot>(),
            s => s.data != null && s.data.goodsId == 501)) != null, "the consumables show the stamina potions");
        _game.Click("GUI_BackPack/mainScrollView/phalanx/" + potion.name);
        _game.Click("btnSell");
        // two stamina potions of the stack (the world's stacks hold 3 and 2), 10 coins each
        int time = GameFixture.Active("GUI_SellGoodsPanel").GetComponent<SellGoodsPanel>().getTime;
        int held = ItemManager.instance.GetGoods(501, time).num;
        // One tap on add raises the amount to sell from 1 to 2.
        _game.Click("addNumBtn");
        GameFixture.Expect(() => GameFixture.Text("sellNumLabel") == "2/" + held, "two are to be sold");
        _game.Click("btnConfirm");

        GameFixture.Expect(() => _game.requests.Contains(15522), "the sale is sent");
        GameFixture.Expect(() => GameFixture.Text("txtPlayerCoin") == "352020", "the coins show the price");
        // Sums every goods entry with this id and this time, so only the stack that was sold is
        // checked.
        Assert.Equal(held - 2, ItemManager.instance.goods.FindAll(g => g.goodsId == 501 && g.getTime == time).Sum(g => g.num));
        _game.Click("GUI_BackPack/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BackPack") == null, "the backpack closes");
    }

    // the path of a hero list's item that shows the hero (the lists sort their heroes by level)
    public static string HeroItem(string phalanx, int tplId)
    {
        // Waits until the list has its first item before scanning it.
        GameFixture.Expect(() => GameFixture.Active(phalanx + "/template0") != null, "the heroes show");
        // An active child whose component is a hero item holding data with this tplID gives the
        // path, built from the child's name. Inactive children are skipped, and null is returned
        // if nothing matches.
        foreach (Transform item in GameFixture.Active(phalanx).transform)
            foreach (MonoBehaviour c in item.GetComponents<MonoBehaviour>())
                if (item.gameObject.activeSelf && c is Basic.Managers.IAsynPhalanxItem<NetProtocol.HeroData> hero && hero.data != null && hero.data.tplID == tplId)
                    return phalanx + "/" + item.name;
        return null;
    }
}
