// goods type ids compared with GoodsEntity.type and mail attachment types (ints)
public static class GoodsType
{
    public const int INSTANT = 16;
    public const int EPIC_SCROLL = 17;
    public const int EPIC_SCROLL_2 = 18;
    public const int ICON_GOODS_ID = 19;
    public const int ICON_GOODS = 20;
    public const int PET_CONVERT_ITEM = 21;
}
