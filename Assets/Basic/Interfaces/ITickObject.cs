namespace Basic.Interfaces
{
    // A manager whose Update the game drives once a frame (PingManager, MatchManager).
    public interface ITickObject
    {
        void Update();
    }
}
