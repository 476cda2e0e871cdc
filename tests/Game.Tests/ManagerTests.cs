using Xunit;

// Managers fed from the server's replies during the start, answering over the tpl tables the game ships.
[Collection("game")]
public class ManagerTests
{
    private readonly GameFixture _game;

    public ManagerTests(GameFixture game)
    {
        _game = game;
    }

    [Fact]
    public void BackpackCountsEveryStackOfAGoodsAndTakesItsIconFromTheGoodsTable()
    {
        _game.EnterTown();

        // These counts were taken on arrival. 501 is summed over all its stacks, and a goods the
        // backpack lacks (999) counts 0.
        Assert.Equal(5, _game.arrivedWith501);
        Assert.Equal(1, _game.arrivedWith502);
        Assert.Equal(0, _game.arrivedWith999);
        Assert.Equal("scroll_exp", ItemManager.instance.GetIconFromId(502));
    }
}
