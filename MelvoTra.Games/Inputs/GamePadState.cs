namespace MelvoTra.Games.Inputs
{
    /// <summary>
    /// Game pad buttons held at the moment GetState was called.
    /// </summary>
    public class GamePadState
    {
        public GamePadState(IInputManager inputManager)
        {
            InputManager = inputManager;
        }

        /// <summary>
        /// Snapshot of the keys behind this game pad.
        /// </summary>
        public IInputManager InputManager { get; private set; }
    }

    public enum PlayerIndex
    {
        One, Two, Three, Four
    }
}
