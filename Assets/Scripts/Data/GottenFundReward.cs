// growth fund rewards already taken: fund id and its levels (message field)
public class GottenFundReward
{
    public int id;
    public int[] levels;
}
