/*
 * Tests mail and chat from the town: taking a mail's attachments, sending a world message and the
 * send pause after it, and opening a chatter's card to start a private chat. Each test polls with
 * Expect or Harness.RunUntil for the text the replies fill in, and counts sends by 28001 in the
 * request log. Each closes the mail box or chat panel it opened, so the shared fixture stays in
 * the town.
 */
using Xunit;

// Mail (an attachment's tip) and chat, from the town (a chatter's card, 13109, from his icon).
[Collection("game")]
public class MailChatTests
{
    private readonly GameFixture _game;

    public MailChatTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
    }

    [Fact]
    public void TakingAMailsAttachmentsPutsTheGoodsInTheBackpackAndRemovesTheMail()
    {
        _game.Click("btnMail");
        // The first row must read Welcome gift before it is tapped, so the tap opens that mail.
        Assert.True(Harness.RunUntil(() => GameFixture.Text("GUI_MailBox/DragablePanel/phalanx/template0/labelTitle") == "Welcome gift"));
        _game.Click("GUI_MailBox/DragablePanel/phalanx/template0");
        GameFixture.Expect(() => GameFixture.Text("labelContent") == "Welcome, hero! Take these potions for your journey.", "the mail opens");
        _game.Click("GUI_MailDetails/goAttachments/phalanxBoxGoodsAttachments/template1");
        GameFixture.Expect(() => GameFixture.Text("GUI_WipeRewardItemInfoPanel/txtItemName") == "Magic scroll", "the attachment's tip");
        _game.Click("GUI_WipeRewardItemInfoPanel/Mask");
        GameFixture.Expect(() => GameFixture.Active("GUI_WipeRewardItemInfoPanel") == null, "the tip closes");
        _game.Click("buttonRead");

        // After buttonRead, goods 502 number 3, the first row becomes Server maintenance and no
        // second row is left, so the taken mail is gone from the list.
        GameFixture.Expect(() => ItemManager.instance.GetGoodsNum(502) == 3, "the goods are taken");
        Assert.True(Harness.RunUntil(() => GameFixture.Text("GUI_MailBox/DragablePanel/phalanx/template0/labelTitle") == "Server maintenance"));
        Assert.Null(GameFixture.Active("GUI_MailBox/DragablePanel/phalanx/template1"));
        _game.Click("btnCancel");
        Assert.True(Harness.RunUntil(() => GameFixture.Active("GUI_MailBox") == null));
    }

    [Fact]
    public void ASentChatMessageShowsAtTheTopOfTheWorldChannel()
    {
        _game.Click("btnChat");
        Assert.True(Harness.RunUntil(() => GameFixture.Active("uiInput") != null));
        UICamera.Submit(Player.Find("uiInput"), "Hello everyone");
        _game.Click("send");

        GameFixture.Expect(() => _game.requests.Contains(28001), "the message is sent");
        GameFixture.Expect(() => System.Array.Exists(Player.Find("GUI_ChatPanel").GetComponentsInChildren<UILabel>(),
            l => l.text == "Hello everyone" && l.name == "content"), "the message shows");
        // the same push brings an older guild message of Brienne's: it is not filed under the world channel
        string[] world = System.Array.ConvertAll(Player.Find("GUI_ChatPanel").GetComponentsInChildren<UILabel>(), l => l.text);
        _game.Click("close");
        Assert.True(Harness.RunUntil(() => GameFixture.Active("GUI_ChatPanel") == null));
        Assert.DoesNotContain("Guild copy at nine, bring potions.", world);
        // reopened at once, the chat keeps the rest of its ten seconds' pause: a second message is refused
        _game.Click("btnChat");
        // A three-second wait, well inside the ten-second pause, before the second message.
        Harness.RunUntil(() => false, 3f);
        // Counts the 28001 sends so far; the count must be unchanged after the refused send.
        int sent = _game.requests.FindAll(code => code == 28001).Count;
        UICamera.Submit(Player.Find("uiInput"), "Anyone there?");
        _game.Click("send");
        GameFixture.Expect(() => GameFixture.Text("GUI_Hint/txtContent") == "You are speaking too fast.", "the pause's hint shows");
        Assert.Equal(sent, _game.requests.FindAll(code => code == 28001).Count);
        _game.Click("close");
        Assert.True(Harness.RunUntil(() => GameFixture.Active("GUI_ChatPanel") == null));
    }

    [Fact]
    public void AChattersIconOpensHisCardWhoseChatStartsAPrivateChatWithHim()
    {
        _game.Click("btnChat");
        UILabel name = null;
        // The assignment inside the lambda keeps the found label for the path built below.
        GameFixture.Expect(() => (name = System.Array.Find(Player.Find("GUI_ChatPanel").GetComponentsInChildren<UILabel>(),
            l => l.name == "name" && l.text == "Borin")) != null, "Borin's message shows");
        // The sender's row has no fixed template index, so the icon's path is built from the name
        // label's parent.
        _game.Click("GUI_ChatPanel/obgMovePanel/Chat/scroll/ph/" + name.transform.parent.name + "/imgItem");
        GameFixture.Expect(() => GameFixture.Text("GUI_PrivateChatPlayerInfoPanel/txtPlayerName") == "Borin", "his card opens");
        Assert.Equal("18", GameFixture.Text("GUI_PrivateChatPlayerInfoPanel/txtLevel"));
        _game.Click("GUI_PrivateChatPlayerInfoPanel/btnChat");
        // The card closing and the private chat target reading his name are awaited together.
        GameFixture.Expect(() => GameFixture.Active("GUI_PrivateChatPlayerInfoPanel") == null && GameFixture.Text("textPrivateChatTarget") == "Borin",
            "a private chat with him starts");
        _game.Click("close");
        Assert.True(Harness.RunUntil(() => GameFixture.Active("GUI_ChatPanel") == null));
    }
}
