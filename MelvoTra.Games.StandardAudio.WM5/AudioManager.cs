/*
 * Creates sound objects for the game: each LoadSound call builds a new audio object and loads it
 * by name through the engine's content manager.
 */
using MelvoTra.Games.Audio;

namespace MelvoTra.Games.StandardAudio
{
    public class AudioManager : IAudioManager
    {
        public IGameEngine Engine { get; private set; }

        public AudioManager(IGameEngine engine)
        {
            Engine = engine;
        }

        private AudioManager()
        { }

        #region IAudioManager Members

        public IGameAudio LoadSong(string name)
        {
            throw new System.NotImplementedException();
        }

        public IGameAudio LoadSound(string name)
        {
            var sound = new MelvoTra.Games.WM5.GameAudio();
            // Engine is read on every load, so it must hold the engine given to the public
            // constructor.
            sound.Load(Engine.ContentManager,name);
            return sound;
        }

        #endregion
    }
}
