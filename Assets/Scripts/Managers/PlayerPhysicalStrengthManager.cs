/*
 * Tracks the player's physical strength across server updates by listening to PlayerManager's
 * UPDATE_PLAYER event. Init seeds both server values and the time from the current player data, so
 * it must run after that data exists. Clear unhooks the listener and zeroes the three fields.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// Physical strength: the last value the server sent, the value now, and when it last changed.
public class PlayerPhysicalStrengthManager
{
    private static PlayerPhysicalStrengthManager _instance = new PlayerPhysicalStrengthManager();
    public static PlayerPhysicalStrengthManager Instance { get { return _instance; } }

    public int LastServerPlayerPhyStrength;
    public int NowServerPlayerPhyStrength;
    public int LastUpdatePhyStrengthTime;
    public int NowPlayerPhyStrength { get { return PlayerManager.me.playerPhysicalStrength; } }

    public void Init()
    {
        NowServerPlayerPhyStrength = LastServerPlayerPhyStrength = PlayerManager.me.playerPhysicalStrength;
        LastUpdatePhyStrengthTime = TimeManager.instance.systemTime;
        EventManager.instance.AddEventListener(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _OnUpdatePlayer);
    }

    public void Clear()
    {
        EventManager.instance.RemoveEventListener(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _OnUpdatePlayer);
        LastServerPlayerPhyStrength = NowServerPlayerPhyStrength = LastUpdatePhyStrengthTime = 0;
    }

    private void _OnUpdatePlayer()
    {
        int now = PlayerManager.me.playerPhysicalStrength;
        // Updates that leave strength unchanged are ignored, so the previous value and the change
        // time stay the same.
        if (now == NowServerPlayerPhyStrength) return;
        // The old current value moves to Last before the new one is stored, and the time records
        // when the change was seen.
        LastServerPlayerPhyStrength = NowServerPlayerPhyStrength;
        NowServerPlayerPhyStrength = now;
        LastUpdatePhyStrengthTime = TimeManager.instance.systemTime;
    }
}
