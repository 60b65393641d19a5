using System;
using MelvoTra.Games.Audio;
using Microsoft.Xna.Framework.Audio;


namespace MelvoTra.Games.ZuneHD.Audio
{
    /// <summary>
    /// Zune HD audio
    /// </summary>
    public class GameAudio : IGameAudio, IDisposable
    {
        SoundEffect _soundEffect;
        float _volume;

        /// <summary>
        /// Ignores the name; the sound must be supplied through AudioInformation, as LoadAudio
        /// does, or Play throws on a null effect.
        /// </summary>
        public void Load(IContentManager contentManager, string name)
        {
            Volume = 1;
        }

        public void Play()
        {
            // Volume is passed unchecked; pitch and pan stay at 0.
            _soundEffect.Play(Volume, 0, 0);
        }

        public void Pause()
        {
            
        }

        public void Stop()
        {
            
        }

        /// <summary>
        /// 0 to 1
        /// </summary>
        public float Volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        public object AudioInformation
        {
            get
            {
                return _soundEffect;
            }
            set
            {
                // Anything other than a SoundEffect is stored as null.
                _soundEffect = value as SoundEffect;
            }
        }

        /// <summary>
        /// Lets go of the SoundEffect without disposing it: the XNA content manager hands the same
        /// one to every load of that name and releases it when it unloads.
        /// </summary>
        public void Dispose()
        {
            _soundEffect = null;
        }
    }
}
