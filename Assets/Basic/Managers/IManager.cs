namespace Basic.Managers
{
    // A game data manager: Init when the player enters the game, Clear on relogin.
    public interface IManager
    {
        void Init();
        void Clear();
    }
}
