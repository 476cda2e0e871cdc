/// <summary>
/// Plain field holder for one drop: byte type, item id and count.
/// </summary>
public class DropItem
{
    public byte type;
    public int item_id;
    public int count;
}
