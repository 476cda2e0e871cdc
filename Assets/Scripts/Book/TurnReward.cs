/// <summary>
/// One reward from a parsed entry [type, id, count]. Missing parts default to Item, id 0 and count
/// 1, so [2] gives a Diamond with id 0 and count 1.
/// </summary>
public class TurnReward
{
    public enum Type
    {
        Item = 1,
        Diamond = 2,
        StoreHouse = 3,
    }

    public Type itemType;
    public int itemId;
    public int count;

    public TurnReward(int[] entry)
    {
        itemType = entry.Length > 0 ? (Type)entry[0] : Type.Item;
        itemId = entry.Length > 1 ? entry[1] : 0;
        count = entry.Length > 2 ? entry[2] : 1;
    }
}
