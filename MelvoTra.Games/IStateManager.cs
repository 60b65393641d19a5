namespace MelvoTra.Games
{
    /// <summary>
    /// Keeps named text values that survive a restart of the game.
    /// </summary>
    public interface IStateManager
    {
        void Store(string key, string value);

        /// <summary>
        /// Returns defaultValue when nothing is stored under key.
        /// </summary>
        string Get(string key, string defaultValue);

        void ClearAll();
    }
}
