/*
 * Covers the guild screens one test at a time, each starting in town with the guild already there
 * and most ending by closing the guild view back to town. CreateOnce creates the guild through the
 * enter and create panels the first time any guild test class is built, and a static flag skips it
 * after that. Close is the shared way out, and _Close is its instance shorthand. Tests check the
 * screen by label text and sprite names, and the server side by request codes in _game.requests,
 * sometimes counted before a click so only the requests that click caused are checked.
 */
using Xunit;

// Guild, from the town's guild button: the guild list, then creating a guild (once: the first guild test to run
// creates it); then, in the guild: a member's card, his appointment and its private chat, the rename's name rule and
// the new name, the management menu's members and applications (one admitted), the settings' icon and frames, the
// guild rank boards (21012, 21013; 21002 unread: the top-three tips) and the guild shop (15513 shop 2, a buy), the
// dissolution; a mercenary (the description; an early recall refused with its hint).
[Collection("game")]
public class GuildTests
{
    private readonly GameFixture _game;
    /// <summary>
    /// Static, so it outlives the instance xUnit builds for each test and is shared with
    /// GuildFightTests through CreateOnce. It is set only once the creation has finished and the
    /// view has closed, so a creation that fails is tried again by the next constructor.
    /// </summary>
    private static bool _created;

    public GuildTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        CreateOnce(_game);
    }

    internal static void CreateOnce(GameFixture _game)
    {
        if (_created) return;
        _game.Click("guildBtn");
        // The list must show the existing guild Knights before the create button is used.
        GameFixture.Expect(() => GameFixture.Text("GUI_GuildEnterPanel/dragPanel/content/template0/guildName") == "Knights", "the guilds show");
        _game.Click("createGuildBtn");
        _game.Click("nameInput");
        // The name is submitted straight to the input found by its name, after the click that
        // focuses it.
        UICamera.Submit(Player.Find("nameInput"), "Heroes");
        _game.Click("GUI_GuildCreatePanel/createGuildBtn");

        GameFixture.Expect(() => GameFixture.Text("GUI_GuildMainView/guildName") == "Heroes", "the new guild shows");
        // An alert may or may not follow the creation; it is dismissed only when present, so the
        // close below can reach the guild view's button.
        if (GameFixture.Active("GUI_Alert/btnOK") != null) _game.Click("GUI_Alert/btnOK");
        Close(_game);
        _created = true;
    }

    private void _Close()
    {
        Close(_game);
    }

    internal static void Close(GameFixture _game)
    {
        _game.Click("GUI_GuildMainView/closeBtn");
        // Waits for both the guild view to go and the town's guild button to come back, so the
        // next click finds the town.
        GameFixture.Expect(() => GameFixture.Active("GUI_GuildMainView") == null && GameFixture.Active("guildBtn") != null, "the town is back");
    }

    [Fact]
    public void APlayerWithoutAGuildSeesTheListAndCreatesOne()
    {
        // This test clicks nothing: it checks what the constructor's CreateOnce left behind, a
        // recorded 30001 and the guild manager reporting a guild.
        Assert.Contains(30001, _game.requests);
        Assert.True(GuildManager.instance.IsHaveGuild);
    }

    [Fact]
    public void TheGuildRankBoardsAndTheGuildShopOpenFromTheGuild()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/guildRankBtn");
        // The board lists Knights in its first row and shows the player's own guild, Heroes, in
        // its own row.
        GameFixture.Expect(() => GameFixture.Text("GUI_AllRankPanel/con4GuildRank/phx4GuildRank/template0/txtName") == "Knights", "the guild rank board shows, first first");
        Assert.Equal("Heroes", GameFixture.Text("GUI_AllRankPanel/con4GuildRank/myInfo/txtMyName"));
        _game.Click("GUI_AllRankPanel/btn2GuildMonthScoreRank");
        // Opening the month score board brings up the top-three tips, which are closed by their
        // mask before the activity board is chosen.
        GameFixture.Expect(() => GameFixture.Text("GUI_GuildContributeRankTop3TipsPanel/txtRank") == "3rd", "the month's top-three tips show");
        _game.Click("GUI_GuildContributeRankTop3TipsPanel/Mask");
        GameFixture.Expect(() => GameFixture.Active("GUI_GuildContributeRankTop3TipsPanel") == null, "the tips close");
        _game.Click("GUI_AllRankPanel/btn5ActiveRank");
        GameFixture.Expect(() => GameFixture.Text("GUI_AllRankPanel/con5ActiveRank/Container/template0/txtName") == "Mages", "the activity board shows");
        _game.Click("GUI_AllRankPanel/btnClose");

        _game.Click("GUI_GuildMainView/btnContainer/buttonList/guildShopBtn");
        GameFixture.Expect(() => GameFixture.Text("m_PhalanxBox/template0/commodityName") == "Enchant Crystal", "the guild shop's goods show");
        Assert.Equal("Guild Shop", GameFixture.Text("GUI_Shop/m_lapShopName"));
        _game.Click("m_PhalanxBox/template0/TipShowBtn");
        // The buy goes through the commodity tip's button, and the currency label then shows the
        // guild contribution left.
        _game.Click("GUI_ShopCommodityTip/btnBuy");
        GameFixture.Expect(() => GameFixture.Text("GUI_Shop/m_labCurrencyNum") == "300", "the goods are bought with guild contribution");
        _game.Click("GUI_Shop/btnClose");
        _Close();
    }

    [Fact]
    public void TheLeaderOpensAMembersCardAndAppointsHimOfficer()
    {
        _game.Click("guildBtn");
        GameFixture.Expect(() => GameFixture.Text("GUI_GuildMainView/scrollView/members/template1/playerName") == "Brienne", "the members show");
        _game.Click("members/template1/detailsBtn");
        GameFixture.Expect(() => GameFixture.Text("GUI_GuildMemberInfo/nameLabel") == "Brienne", "the member's card shows");
        Assert.Equal("Member", GameFixture.Text("GUI_GuildMemberInfo/officeLabel"));
        Assert.Equal("Appoint officer", GameFixture.Text("GUI_GuildMemberInfo/manageBtn/manageBtnLabel"));
        // Counts the member-list requests sent so far, so the check after the appointment proves
        // that a new one was sent.
        int asked = _game.requests.FindAll(code => code == 30013).Count;
        _game.Click("GUI_GuildMemberInfo/manageBtn");

        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "The member is now an officer.", "the appointment is confirmed");
        Assert.Contains(30016, _game.requests);
        Assert.True(_game.requests.FindAll(code => code == 30013).Count > asked, "the members are asked again");
        // The card closes once the appointment is confirmed, so it is opened again here for the
        // private chat.
        Assert.Null(GameFixture.Active("GUI_GuildMemberInfo"));
        _game.Click("members/template1/detailsBtn");
        _game.Click("GUI_GuildMemberInfo/btnPrivateChat");
        GameFixture.Expect(() => GameFixture.Text("textPrivateChatTarget") == "Brienne", "the card's chat starts a private chat with him");
        _game.Click("close");
        // RunUntil gets its default 10 seconds, and Assert.True fails the test if the chat panel
        // is still open then.
        Assert.True(Harness.RunUntil(() => GameFixture.Active("GUI_ChatPanel") == null));
        _Close();
    }

    [Fact]
    public void ARenameNeedsFourToSixLettersAndTheNewNameShows()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/guildManagerBtn");
        _game.Click("GUI_GuildManagerPanel/btnSetting");
        _game.Click("GUI_GuildSettingPanel/btnChangName");
        // Confirming with the name left empty must show the length rule and send no 30106.
        _game.Click("GUI_GuildMotifyNamePanel/btnConfirm");
        GameFixture.Expect(() => GameFixture.Text("GUI_Notify/txtNotify") == "A guild name has 4 to 6 letters.", "the empty name is refused");
        Assert.DoesNotContain(30106, _game.requests);
        _game.Click("GUI_Notify/btnOK");
        _game.Click("GUI_GuildMotifyNamePanel/inputName");
        UICamera.Submit(Player.Find("GUI_GuildMotifyNamePanel/inputName"), "Lions");
        _game.Click("GUI_GuildMotifyNamePanel/btnConfirm");
        // The new name goes through a charge confirmation before it is applied.
        _game.Click("GUI_PlayerMotifyNameChargePanel/btnOk");
        GameFixture.Expect(() => GameFixture.Text("GUI_GuildMainView/guildName") == "Lions", "the new name shows on the guild");
        // The setting panel behind stays open and shows the new name as well.
        Assert.Equal("Lions", GameFixture.Text("GUI_GuildSettingPanel/txtGuildName"));
        _game.Click("GUI_GuildSettingPanel/btnClose");
        _game.Click("GUI_GuildManagerPanel/btnClose");
        _Close();
    }

    [Fact]
    public void TheManagementMenuShowsTheMembersAndTheApplications()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/guildManagerBtn");
        _game.Click("GUI_GuildManagerPanel/btnMManage");
        GameFixture.Expect(() => GameFixture.Text("GUI_MemberManage/List/template1/txtName") == "Brienne", "the members show");
        Assert.Equal("Leader", GameFixture.Text("GUI_MemberManage/List/template0/txtRole"));
        _game.Click("GUI_MemberManage/btnClose");
        _game.Click("GUI_GuildManagerPanel/btnApplyList");
        GameFixture.Expect(() => GameFixture.Text("GUI_GuildMemberListPanel/scrollView/content/template0/playerName") == "Jaime", "the applications show");
        Assert.Contains(30025, _game.requests);
        // Only one application is pending, so no second row exists.
        Assert.Null(GameFixture.Active("GUI_GuildMemberListPanel/scrollView/content/template1"));
        _game.Click("GUI_GuildMemberListPanel/scrollView/content/template0/determineBtn");
        GameFixture.Expect(() => GameFixture.Active("GUI_GuildMemberListPanel/scrollView/content/template0") == null, "the admitted application leaves the list");
        // The admitted player joins the main view's member list as its third row, after template0
        // and Brienne at template1.
        Assert.Equal("Jaime", GameFixture.Text("GUI_GuildMainView/scrollView/members/template2/playerName"));
        _game.Click("GUI_GuildMemberListPanel/closeBtn");
        _game.Click("GUI_GuildManagerPanel/btnClose");
        _Close();
    }

    [Fact]
    public void TheSettingsPickAnIconAndListTheGuildsFrames()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/guildManagerBtn");
        _game.Click("GUI_GuildManagerPanel/btnSetting");
        _game.Click("GUI_GuildSettingPanel/btnChangIcon");
        // The second icon's sprite is read before it is picked, then compared with the setting
        // panel's icon once the picker closes.
        string icon = GameFixture.Active("GUI_GuildMotifyIconPanel/DragContent/Contain/template1").GetComponent<UISprite>().spriteName;
        _game.Click("GUI_GuildMotifyIconPanel/DragContent/Contain/template1");
        GameFixture.Expect(() => GameFixture.Active("GUI_GuildMotifyIconPanel") == null, "the icon picker closes");
        Assert.Equal(icon, GameFixture.Active("GUI_GuildSettingPanel/imgGuildIcon").GetComponent<UISprite>().spriteName);
        _game.Click("GUI_GuildSettingPanel/btnChangFrame");
        GameFixture.Expect(() => GameFixture.Text("GUI_GuildMotifyFramePanel/conScroll/conList/template0/txtFrameName") == "Guild bronze frame", "the guild's frames show");
        // The frames come in two lists, conList and conList2, and each list's first entry is
        // checked.
        Assert.Equal("Guild gold frame", GameFixture.Text("GUI_GuildMotifyFramePanel/conScroll/conList2/template0/txtFrameName"));
        _game.Click("GUI_GuildMotifyFramePanel/conScroll/conList/template0");
        GameFixture.Expect(() => GameFixture.Active("GUI_GuildMotifyFramePanel") == null, "the frame picker closes");
        _game.Click("GUI_GuildSettingPanel/btnClose");
        _game.Click("GUI_GuildManagerPanel/btnClose");
        _Close();
    }

    [Fact]
    public void DissolvingTheGuildReturnsToTheTownWithoutTheMenu()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/guildManagerBtn");
        _game.Click("GUI_GuildManagerPanel/btnDissolution");
        _game.Click("GUI_Alert/btnOK");
        // Dissolving leaves for the town directly, so the test waits for the same state Close
        // waits for instead of calling it.
        GameFixture.Expect(() => GameFixture.Active("GUI_GuildMainView") == null && GameFixture.Active("guildBtn") != null, "the town is back");
        Assert.Contains(30007, _game.requests);
        Assert.Null(GameFixture.Active("GUI_GuildManagerPanel"));
    }

    [Fact]
    public void AHeroIsDispatchedAsAMercenary()
    {
        _game.Click("guildBtn");
        _game.Click("GUI_GuildMainView/btnContainer/buttonList/btnMercenary");
        GameFixture.Expect(() => GameFixture.Text("phxAllMercenaries/template0/txtPlayerName") == "Brienne", "the guild's mercenaries show");
        _game.Click("btnMyMercenaries");
        // Before the dispatch none of the two slots is in use.
        GameFixture.Expect(() => GameFixture.Text("txtMyMercenary") == "Dispatched 0/2", "no hero is dispatched");
        _game.Click("MyMercenaries/btnDesc");
        GameFixture.Expect(() => GameFixture.Text("GUI_DescPanel/txtTitle") == "Mercenaries", "the description");
        _game.Click("GUI_DescPanel/btnConfirm");
        GameFixture.Expect(() => GameFixture.Active("GUI_DescPanel") == null, "the description closes");
        _game.Click("MyMercenaries/btnDispatch");
        _game.Click("GUI_SelectMercenaryPanel/phxHeroes/template0");
        // The hero is dispatched only after being chosen and the alert is confirmed.
        _game.Click("GUI_Alert/btnOK");

        GameFixture.Expect(() => GameFixture.Text("txtMyMercenary") == "Dispatched 1/2", "the hero is dispatched");
        Assert.StartsWith("Dispatched for 00:", GameFixture.Text("phxMyMercenaries/template0/txtTime"));
        Assert.Contains(30203, _game.requests);
        // Marks the end of the request list before the recall, so the check below looks only at
        // requests the recall click could have caused.
        int sent = _game.requests.Count;
        _game.Click("phxMyMercenaries/template0/btnRecall");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "The hero can be recalled in 30 minutes.", "an early recall is refused");
        // GetRange(sent, Count - sent) takes exactly the requests added after the mark; if none
        // were added, the range is empty and the check passes.
        Assert.DoesNotContain(30204, _game.requests.GetRange(sent, _game.requests.Count - sent));
        _game.Click("GUI_GuildMercenaryPanel/btnClose");
        _Close();
    }
}
