/*
 * Opens the lottery through the town's Lucky chest task. It checks a coin draw's result and the
 * countdown to the next free draw, and the hot hero pop-up shown only while a head is pressed.
 * Task finds a row in the open task list by its achName label.
 */
using System;
using UnityEngine;
using Xunit;

// Lottery, reached as the town offers it: the task "Lucky chest" goes there.
[Collection("game")]
public class LotteryTests
{
    private readonly GameFixture _game;

    public LotteryTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void ACoinDrawShowsWhatWasDrawnAndCountsDownToTheNextFreeOne()
    {
        _game.GoByTask("Lucky chest");
        _game.Click("item0/objContent/objUpper/btnDetails");
        _game.Click("item0/objContent/objLower/btnBuy01");

        GameFixture.Expect(() => GameFixture.Text("m_labName") == "Magic scroll", "the drawn goods show");
        // After the draw, the free draw's label switches to a countdown that starts with "Free
        // in".
        GameFixture.Expect(() => GameFixture.Text("item0/objContent/objLower/txtLotteryInfo01").StartsWith("Free in"), "the next free draw counts down");
        _game.Click("m_btnEnter");
        _game.Click("GUI_LotteryNewPanel/btnClose");
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_TaskPanel") == null, "the tasks close");
    }

    // a hot hero's head held down shows the hero from the goods table; released, it goes
    [Fact]
    public void AHotHeroHeldDownShowsTheHero()
    {
        _game.GoByTask("Lucky chest");
        _game.Click("btnOther");
        GameObject head = GameFixture.Active("GUI_LotteryHeroPanel/Child/hero1");
        Harness.RunUntil(() => false, 0.3f);
        // Notify sends OnPress true to the head directly, holding it down with no release until
        // OnPress false below.
        UICamera.Notify(head, "OnPress", true);

        GameFixture.Expect(() => GameFixture.Text("GUI_Lottery_Hero_Show/heroName") == "Drow", "the held hero shows");
        Assert.Equal(ItemManager.instance.GetGoodsEntity(20012).desc1, GameFixture.Text("GUI_Lottery_Hero_Show/heroDesc"));
        Assert.Equal("hero_10012", GameFixture.Active("GUI_Lottery_Hero_Show/heroIcon").GetComponent<UISprite>().spriteName);
        // The star row must hold two items for this hero.
        Assert.Equal(2, GameFixture.Active("GUI_Lottery_Hero_Show/phxStar").GetComponent<Basic.Managers.Phalanx>().items.Count);
        UICamera.Notify(head, "OnPress", false);
        GameFixture.Expect(() => GameFixture.Active("GUI_Lottery_Hero_Show") == null, "the released hero goes");
        _game.Click("GUI_LotteryHeroPanel/Mask");
        _game.Click("GUI_LotteryNewPanel/btnClose");
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_TaskPanel") == null, "the tasks close");
    }

    /// <summary>
    /// Returns the parent of the first achName label whose text matches the name, that is, the
    /// task's row. It returns null when the task list is closed or no label matches. With duplicate
    /// names, the first row Array.Find meets wins.
    /// </summary>
    public static GameObject Task(string name)
    {
        GameObject list = GameFixture.Active("GUI_TaskPanel/scrollView/phalanx");
        if (list == null) return null;
        UILabel label = Array.Find(list.GetComponentsInChildren<UILabel>(), l => l.name == "achName" && l.text == name);
        return label == null ? null : label.transform.parent.gameObject;
    }
}
