/*
 * Contract for loading songs and sound effects by name as IGameAudio objects, tied to an engine.
 */
using MelvoTra.Games.Audio;

namespace MelvoTra.Games
{
    public interface IAudioManager
    {
        #region Properties

        IGameEngine Engine { get; }
       #endregion

        #region Methods

        IGameAudio LoadSong(string name);
        IGameAudio LoadSound(string name);

        #endregion



    }
}
