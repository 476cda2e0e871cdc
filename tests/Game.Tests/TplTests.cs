/*
 * Expects every level's exp to be kept and summed (10+25+0+40 = 75), while the maximum level stops
 * before the first zero, giving 2.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TplTests
{
    [Fact]
    public void EnchantingExpTableParsesLevelsUpToTheFirstEmptyOne()
    {
        EnchantingTplItem item = new EnchantingTplItem { enchanting_exp = "[{1,10},{2,25},{3,0},{4,40}]" };

        Assert.Equal(new[] { 10, 25, 0, 40 }, item.GetNeedEnchantingExp());
        Assert.Equal(75, item.GetAllExp());
        Assert.Equal(2, item.GetMaxEnchantingLevel());
    }
}
