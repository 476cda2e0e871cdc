/*
 * Plain field holder: byte type, ActiveTurn list and two int counters.
 */
using System.Collections.Generic;
using NetProtocol;

public class ActivityData
{
    public byte type_id;
    public List<ActiveTurn> activeTurn;
    public int remain_time;
    public int fightcount;
}
