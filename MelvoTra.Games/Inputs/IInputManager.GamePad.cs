/*
 * Adds game pad state reads, with or without a player index, to the input manager.
 */
namespace MelvoTra.Games.Inputs
{
    public partial interface IInputManager
    {
        GamePadState GetState();
        GamePadState GetState(PlayerIndex playerIndex);
        
    }
}
