/*
 * Provides game audio through the engine. Sound requests become GameAudio objects given the
 * engine's content manager and the asset name, while song requests are refused.
 */
using MelvoTra.Games.Audio;
using Microsoft.Xna.Framework.Audio;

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
        {
            
        }

        public IGameAudio LoadSong(string name)
        {
            // Songs are not offered here, so every call throws NotSupportedException.
            throw new System.NotSupportedException();
        }

        public IGameAudio LoadSound(string name)
        {
            GameAudio result = new GameAudio();
            result.Load(Engine.ContentManager, name);
            return result;
        }
    }
}
