/// <summary>
/// A lottery entry: id, name, intro text, icon, cost type and cost amount.
/// </summary>
public class LotteryGoods
{
    public int Lottery_Id;
    public string Lottery_Name;
    public string Lottery_Intor;
    public string Lottery_Icon;
    public int Lottery_CostType;
    public int Lottery_CostNum;
}
