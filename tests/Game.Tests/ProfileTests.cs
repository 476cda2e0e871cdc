/*
 * Opens the player panel from the town's icon. One test renames the player and follows the new
 * name into the panel and the town bar. The other turns the sound switch and opens the settings
 * again to see the switch kept. The sound label's wording is read from the screen rather than
 * fixed in the test.
 */
using Xunit;

// Player profile and settings, from the town's player icon.
[Collection("game")]
public class ProfileTests
{
    private readonly GameFixture _game;

    public ProfileTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void RenamingThePlayerPaysTheNoticeAndShowsTheNewNameInTheTown()
    {
        _game.Click("pngPlayerIcon");
        GameFixture.Expect(() => GameFixture.Text("GUI_PlayerPanel/txtPlayerLevel") == "15", "the profile shows the level");
        _game.Click("btnMotifyName");
        _game.Click("inputName");
        // UICamera.Submit puts "Zephyr" into the input that Player.Find returns, after the click
        // before it has focused that input.
        UICamera.Submit(Player.Find("inputName"), "Zephyr");
        _game.Click("GUI_PlayerMotifyNamePanel/btnOk");
        // The name panel's OK comes first, then the charge notice's OK; the rename request is only
        // expected after both.
        _game.Click("GUI_PlayerMotifyNameChargePanel/btnOk");

        GameFixture.Expect(() => _game.requests.Contains(13102), "the rename is asked");
        GameFixture.Expect(() => GameFixture.Text("GUI_PlayerPanel/txtPlayerName") == "Zephyr", "the new name shows");
        _game.Click("GUI_PlayerPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Text("GUI_TownUIBar/center/txtPlayerName") == "Zephyr", "the town shows the new name");
    }

    [Fact]
    public void TheSoundSwitchStaysOffWhenTheSettingsOpenAgain()
    {
        _game.Click("pngPlayerIcon");
        _game.Click("btnSystemSeting");
        GameFixture.Expect(() => GameFixture.Text("m_labSound") != null, "the settings show");
        // The test checks only that the wording changes and then reads the same after reopening;
        // it does not depend on what either wording says.
        string on = GameFixture.Text("m_labSound");
        _game.Click("m_btnSound");
        GameFixture.Expect(() => GameFixture.Text("m_labSound") != on, "the switch turns");
        string off = GameFixture.Text("m_labSound");
        _game.Click("m_btnClose");
        // The settings are opened again from the player panel, which stays open behind them.
        _game.Click("btnSystemSeting");

        // Only a state kept while the settings were closed can make the reopened label match the
        // recorded off wording.
        GameFixture.Expect(() => GameFixture.Text("m_labSound") == off, "the switch stays off");
        _game.Click("m_btnClose");
        _game.Click("GUI_PlayerPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_PlayerPanel") == null, "the profile closes");
    }
}
