// pay channel names sent with a LORVARA charge request
public enum payChannel
{
    appleStore,
    googlePlay,
}
