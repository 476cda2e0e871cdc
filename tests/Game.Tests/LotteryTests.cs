using System;
using UnityEngine;
using Xunit;

// J19 lottery, reached as the town offers it: the task "Lucky chest" goes there.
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
        GameFixture.Expect(() => GameFixture.Text("item0/objContent/objLower/txtLotteryInfo01").StartsWith("Free in"), "the next free draw counts down");
        _game.Click("m_btnEnter");
        _game.Click("GUI_LotteryNewPanel/btnClose");
        _game.Click("CancelBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_TaskPanel") == null, "the tasks close");
    }

    public static GameObject Task(string name)
    {
        GameObject list = GameFixture.Active("GUI_TaskPanel/scrollView/phalanx");
        if (list == null) return null;
        UILabel label = Array.Find(list.GetComponentsInChildren<UILabel>(), l => l.name == "achName" && l.text == name);
        return label == null ? null : label.transform.parent.gameObject;
    }
}
