/*
 * xUnit tests that drive the game through its UI from the town: each one clicks objects by name
 * through the shared GameFixture and waits on conditions with GameFixture.Expect. It then checks
 * screen text, manager state or the request numbers the fixture recorded. Before ending, each test
 * closes every panel it opened, so the town is on screen again for whatever runs next.
 */
using Xunit;

// The rest of the profile and settings, from the town's player icon: bind account (the guest's bindings; Facebook and Google Play answer not
// logged in; the town's Facebook bind alike),
// the push reminders (13105, echoed back as the player's flag), a rename without a name refused.
[Collection("game")]
public class AccountSettingsTests
{
    /// <summary>
    /// Given by xUnit through the "game" collection. The tests use its Click, EnterTown and
    /// requests.
    /// </summary>
    private readonly GameFixture _game;

    public AccountSettingsTests(GameFixture game)
    {
        _game = game;
        // xUnit builds a new instance for each test, so every test starts with EnterTown.
        _game.EnterTown();
    }

    [Fact]
    public void TheGuestsBindingsShowAndFacebookBindsNothingWhileNotLoggedIn()
    {
        _game.Click("pngPlayerIcon");
        _game.Click("btnBindAccount");
        // The first text after a panel opens is waited for with Expect. Later checks on the same
        // panel use Assert once.
        GameFixture.Expect(() => GameFixture.Text("txtBindStatus") == "Facebook: not bound; Google Play: not bound", "the bindings show");
        Assert.Equal("Bind Facebook", GameFixture.Text("txtBindFacebook"));
        _game.Click("btnBindFacebook");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Facebook: not logged in.", "Facebook answers not logged in");
        _game.Click("btnBindGamecenter");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Google Play: not logged in.", "Google Play answers alike");
        // Both refusals leave the binding flag at 0 and the status text unchanged.
        Assert.Equal(0, AccountManager.instance.fbBinded);
        Assert.Equal("Facebook: not bound; Google Play: not bound", GameFixture.Text("txtBindStatus"));
        _game.Click("GUI_BindAccountPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BindAccountPanel") == null, "the bindings close");
        _game.Click("GUI_PlayerPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_PlayerPanel") == null, "the profile closes");
    }

    [Fact]
    public void TheTownsFacebookBindAnswersNotLoggedIn()
    {
        _game.Click("GUI_TownUIBar/btnBindFacebook");
        GameFixture.Expect(() => GameFixture.Active("GUI_BindFacebook") != null && GameFixture.Active("GUI_Hint") == null, "the bind notice shows");
        _game.Click("GUI_BindFacebook/btnBind");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Facebook: not logged in.", "Facebook answers not logged in");
        Assert.Equal(0, AccountManager.instance.fbBinded);
        _game.Click("GUI_BindFacebook/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_BindFacebook") == null, "the bind notice closes");
    }

    [Fact]
    public void AReminderTurnedOffIsSentAndStaysOffWhenTheSettingsOpenAgain()
    {
        _game.Click("pngPlayerIcon");
        _game.Click("btnSystemSeting");
        GameFixture.Expect(() => GameFixture.Text("m_labShop1") == "Open", "the shop reminder is on");
        _game.Click("m_btnShop1");
        GameFixture.Expect(() => GameFixture.Text("m_labShop1") == "Close", "the reminder turns off");
        // The count is taken before closing, so the search below starts past every request sent
        // earlier, including those from other tests.
        int sent = _game.requests.Count;
        _game.Click("m_btnClose");
        GameFixture.Expect(() => _game.requests.IndexOf(13105, sent) >= 0, "the reminders are sent");
        // With only the shop reminder off, the flag reads 2. With every reminder on again, it
        // reads 0 below.
        GameFixture.Expect(() => PlayerManager.me.jpushFlag == 2, "the server's flag comes back");

        _game.Click("btnSystemSeting");
        GameFixture.Expect(() => GameFixture.Text("m_labShop1") == "Close", "the reminder stays off");
        // Only the clicked reminder changed; the PVP one is still on.
        Assert.Equal("Open", GameFixture.Text("m_labPVP"));
        _game.Click("m_btnShop1");
        _game.Click("m_btnClose");
        GameFixture.Expect(() => PlayerManager.me.jpushFlag == 0, "the reminder is on again");
        _game.Click("GUI_PlayerPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_PlayerPanel") == null, "the profile closes");
    }

    [Fact]
    public void ARenameWithoutANameIsRefused()
    {
        _game.Click("pngPlayerIcon");
        _game.Click("btnMotifyName");
        _game.Click("inputName");
        // Submitting an empty string leaves the name field empty before OK is pressed.
        UICamera.Submit(Player.Find("inputName"), "");
        int sent = _game.requests.Count;
        _game.Click("GUI_PlayerMotifyNamePanel/btnOk");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "Please enter a name", "the empty name is refused");
        // -1 means no 13102 went out after the snapshot, so the empty name was refused without a
        // request, and the panel stays open.
        Assert.Equal(-1, _game.requests.IndexOf(13102, sent));
        Assert.NotNull(GameFixture.Active("GUI_PlayerMotifyNamePanel"));
        _game.Click("GUI_PlayerMotifyNamePanel/btnCancle");
        GameFixture.Expect(() => GameFixture.Active("GUI_PlayerMotifyNamePanel") == null, "the rename closes");
        _game.Click("GUI_PlayerPanel/btnClose");
        GameFixture.Expect(() => GameFixture.Active("GUI_PlayerPanel") == null, "the profile closes");
    }
}
