// flag sent with the super lottery bounds request
public enum IsSuperLotteryOpen : byte
{
    NOT_OPEN = 0,
    OPEN = 1,
}
