using UnityEngine;
using Xunit;

// J12 heroes and J16 backpack, from the town's right bar.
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
        GameFixture.Expect(() => GameFixture.Text("txtExperience") == "400/1200", "the hero's experience shows");
        _game.Click("btnExperienceUp");
        _game.Click("potion1");
        _game.Click("GUI_ExperiencePanel/close");

        GameFixture.Expect(() => _game.requests.Contains(15550), "the potions fed are sent");
        GameFixture.Expect(() => GameFixture.Text("txtExperience") == "500/1200", "the new experience shows");
        _game.Click("GUI_HeroDetailedInfoPanel/btnClose");
        _game.Click("GUI_HeroPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_HeroPanel") == null, "the heroes close");
    }

    [Fact]
    public void SellingAGoodsPaysItsPriceAndLowersItsCount()
    {
        _game.Click("btnBackPack");
        _game.Click("GUI_BackPack/mainScrollView/phalanx/template0");
        _game.Click("btnSell");
        // two of the three stamina potions of the stack, 10 coins each
        _game.Click("addNumBtn");
        GameFixture.Expect(() => GameFixture.Text("sellNumLabel") == "2/3", "two are to be sold");
        _game.Click("btnConfirm");

        GameFixture.Expect(() => _game.requests.Contains(15522), "the sale is sent");
        GameFixture.Expect(() => GameFixture.Text("txtPlayerCoin") == "52020", "the coins show the price");
        Assert.Equal(1, ItemManager.instance.GetGoods(501, 0).num);
        _game.Click("GUI_BackPack/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BackPack") == null, "the backpack closes");
    }

    // the path of a hero list's item that shows the hero (the lists sort their heroes by level)
    public static string HeroItem(string phalanx, int tplId)
    {
        GameFixture.Expect(() => GameFixture.Active(phalanx + "/template0") != null, "the heroes show");
        foreach (Transform item in GameFixture.Active(phalanx).transform)
            foreach (MonoBehaviour c in item.GetComponents<MonoBehaviour>())
                if (item.gameObject.activeSelf && c is Basic.Managers.IAsynPhalanxItem<NetProtocol.HeroData> hero && hero.data != null && hero.data.tplID == tplId)
                    return phalanx + "/" + item.name;
        return null;
    }
}
