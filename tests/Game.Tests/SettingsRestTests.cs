using Xunit;

// Settings: a gift code typed in the settings' gift box is sent (13106); the server's refusal of a wrong code
// shows its hint and leaves the box open, a good code closes it with the success hint and the gift reaches the bag.
[Collection("game")]
public class SettingsRestTests
{
    private readonly GameFixture _game;

    public SettingsRestTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void AWrongGiftCodeIsRefusedAndAGoodOneRedeemed()
    {
        _game.Click("pngPlayerIcon");
        _game.Click("btnSystemSeting");
        _game.Click("m_btnExchange");
        // The input is clicked first so it has focus before the code is submitted.
        _game.Click("GUI_ExchangeCodeInputPanel/Input");
        UICamera.Submit(Player.Find("GUI_ExchangeCodeInputPanel/Input"), "WRONG1");
        _game.Click("GUI_ExchangeCodeInputPanel/Enter");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "This gift code is not valid.", "the wrong code is refused");
        // The box stays open after the refusal, so the good code is typed into the same box.
        Assert.NotNull(GameFixture.Active("GUI_ExchangeCodeInputPanel"));
        // The gift (73) must be absent before the good code, so the later count of 1 comes from
        // it.
        Assert.Equal(0, ItemManager.instance.GetGoodsNum(73));

        UICamera.Submit(Player.Find("GUI_ExchangeCodeInputPanel/Input"), "GIFT2026");
        _game.Click("GUI_ExchangeCodeInputPanel/Enter");
        GameFixture.Expect(() => GameFixture.Active("GUI_ExchangeCodeInputPanel") == null, "the good code closes the box");
        GameFixture.Expect(() => ItemManager.instance.GetGoodsNum(73) == 1, "the gift reaches the bag");
        _game.Click("m_btnClose");
        _game.Click("GUI_PlayerPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_PlayerPanel") == null, "the profile closes");
    }
}
