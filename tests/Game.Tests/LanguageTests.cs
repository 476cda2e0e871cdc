/*
 * Switches the game language through the settings opened from the town's player icon, and checks
 * that the profile's help-button label follows the switch: Russian after the second list entry,
 * English after the first. Each switch closes the language list, the settings and the profile,
 * then reopens the profile so the label is read from a freshly opened panel.
 */
using Xunit;

// Settings: the language switch, from the town's player icon; each language the table lists has its texts.
[Collection("game")]
public class LanguageTests
{
    private readonly GameFixture _game;

    public LanguageTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void ChoosingRussianShowsTheProfileInRussianAndEnglishBringsItBack()
    {
        _game.Click("pngPlayerIcon");
        GameFixture.Expect(() => GameFixture.Text("GUI_PlayerPanel/btnExit/txtExit") == "Help", "the profile shows in English");
        Choose("conList/template1");
        GameFixture.Expect(() => GameFixture.Text("GUI_PlayerPanel/btnExit/txtExit") == "Помощь", "the profile shows in Russian");
        Choose("conList/template0");
        GameFixture.Expect(() => GameFixture.Text("GUI_PlayerPanel/btnExit/txtExit") == "Help", "the profile is back in English");
        _game.Click("GUI_PlayerPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_PlayerPanel") == null, "the profile closes");
    }

    /// <summary>
    /// Expects the profile to be open on entry and reopens it at the end, so the caller can read
    /// its label at once.
    /// </summary>
    private void Choose(string language)
    {
        _game.Click("btnSystemSeting");
        _game.Click("btnLanguage");
        _game.Click(language);
        GameFixture.Expect(() => GameFixture.Active("GUI_SystemLanguageSetting") == null, "the languages close");
        // The settings' close button is not always showing, so it is tapped only when found.
        if (GameFixture.Active("m_btnClose") != null) _game.Click("m_btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_SystemSetingPanel") == null, "the settings close");
        _game.Click("GUI_PlayerPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_PlayerPanel") == null, "the profile closes");
        _game.Click("pngPlayerIcon");
    }
}
