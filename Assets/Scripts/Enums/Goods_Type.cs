/// <summary>
/// The QTE goods type id as an int, taken from ItemGoods.GoodsType.
/// </summary>
public static class Goods_Type
{
    public const int QTE = (int)ItemGoods.GoodsType.GOODS_TYPE_QTE;
}
