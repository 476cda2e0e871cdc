namespace Basic.Events
{
    // Aliased by GuildMercenaryInfoPanel (using EventType = Basic.Events.EventType); no member is read.
    public enum EventType
    {
    }
}
