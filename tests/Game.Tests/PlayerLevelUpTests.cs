/*
 * Uses a team exp card (goods id 503) from the backpack, then checks the level-up screen's old and
 * new values and the panel that announces the function opened at the new level. The card is found
 * by its goods id, not by its slot, and its slot is then clicked by name. A finally block writes
 * the role's level, exp and max strength back and raises UPDATE_PLAYER, so the other tests on the
 * shared game again see a role of level 15.
 */
using System;
using Basic.Managers;
using Xunit;

// Profile: a reply that raises the team's level (a team exp card used from the backpack) shows the level-up screen,
// then the function the new level opens.
[Collection("game")]
public class PlayerLevelUpTests
{
    private readonly GameFixture _game;

    public PlayerLevelUpTests(GameFixture game)
    {
        _game = game;
        _game.EnterTown();
        // Active returns null when the backpack button is not shown, and only then is the right
        // bar's toggle clicked.
        if (GameFixture.Active("GUI_TopRightBar/btnBackPack") == null) _game.Click("btnShowRightTownBar");
    }

    [Fact]
    public void AReplyThatRaisesTheLevelShowsTheLevelUpScreen()
    {
        _game.Click("btnBackPack");
        GameFixture.Expect(() => GameFixture.Active("GUI_BackPack/mainScrollView/phalanx/template0") != null, "the backpack shows");
        // Declared outside the lambda so that Expect's polling assigns it; once the wait passes,
        // card holds the slot whose data has goods id 503.
        BackPackItemSlot card = null;
        // The null check on s.data keeps slots that have no data from throwing while the list is
        // searched.
        GameFixture.Expect(() => (card = Array.Find(GameFixture.Active("GUI_BackPack/mainScrollView/phalanx").GetComponentsInChildren<BackPackItemSlot>(),
            s => s.data != null && s.data.goodsId == 503)) != null, "the card shows");
        // The slot's own GameObject name is used, so the click does not depend on which template
        // index holds the card.
        _game.Click("GUI_BackPack/mainScrollView/phalanx/" + card.name);
        GameFixture.Expect(() => GameFixture.Text("nameLabel") == "Team exp card", "the card's tip shows");
        _game.Click("useOrDetailsBtn");
        // With try/finally the role's values are restored even when one of the asserts below
        // fails.
        try
        {
            GameFixture.Expect(() => GameFixture.Active("GUI_PlayerLevelUp") != null, "the level-up screen shows");
            Assert.Equal("15", GameFixture.Text("GUI_PlayerLevelUp/txtPlayerLevel/preLevel"));
            Assert.Equal("16", GameFixture.Text("GUI_PlayerLevelUp/txtPlayerLevel/nowLevel"));
            // Max strength goes from 120 to 124, a rise of 4 for the step from level 15 to 16.
            Assert.Equal("120", GameFixture.Text("GUI_PlayerLevelUp/txtCurrentMaxPs/preMaxPs"));
            Assert.Equal("124", GameFixture.Text("GUI_PlayerLevelUp/txtCurrentMaxPs/nowMaxPs"));
            Assert.Equal("106", GameFixture.Text("GUI_PlayerLevelUp/txtCurrentPs/nowPs"));
            Assert.Equal("16", GameFixture.Text("GUI_PlayerLevelUp/txtHeroLimit/nowHeroLimit"));
            _game.Click("GUI_PlayerLevelUp/btnClose");
            GameFixture.Expect(() => GameFixture.Active("GUI_PlayerLevelUp") == null, "the level-up screen closes");
            // the function the new level opens (the open-limit table's row of level 16)
            GameFixture.Expect(() => GameFixture.Text("GUI_OpenLimitFunctionPanel/txtDes") == "Enchanting is open: enchant your heroes' equipment.", "the opened function shows");
            Assert.Equal("enchanting", GameFixture.Active("GUI_OpenLimitFunctionPanel/imgIcon").GetComponent<UISprite>().spriteName); // the row's icon
            // The panel is dismissed by clicking its Mask; the next wait checks that it is gone.
            _game.Click("GUI_OpenLimitFunctionPanel/Mask");
            GameFixture.Expect(() => GameFixture.Active("GUI_OpenLimitFunctionPanel") == null, "the opened function closes");
            _game.Click("GUI_BackPack/btnClose");
            GameFixture.Expect(() => GameFixture.Active("GUI_BackPack") == null && GameFixture.Active("GUI_GoodsDetailsPanel") == null, "the backpack closes");
        }
        finally
        {
            // the town as it was: the other tests' role is of level 15
            PlayerManager.me.playerLevel = 15;
            // These fields are set directly, and the dispatch that follows lets whatever listens
            // for UPDATE_PLAYER see the restored values.
            PlayerManager.me.playerExp = 10620;
            PlayerManager.me.playerMaxPhysicalStrength = 120;
            EventManager.instance.DispatchEvent(PlayerManager.instance, PlayerManager.UPDATE_PLAYER);
        }
    }
}
