// a property boost applied to one side at the start of a match (MatchData.properties; field order is the replay format)
public class MatchAttachProperty
{
    public byte owner;
    public byte type;
    public short value;
}
