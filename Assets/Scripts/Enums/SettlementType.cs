/// <summary>
/// The QTE settlement id, the same int as Goods_Type.QTE.
/// </summary>
public static class SettlementType
{
    public const int QTE = (int)ItemGoods.GoodsType.GOODS_TYPE_QTE;
}
