/*
 * Wraps one SoundEffect for the game's audio interface. Play fires it once at the stored Volume,
 * Pause and Stop throw, and AudioInformation reads or swaps the effect as a plain object.
 */
using System;
using Microsoft.Xna.Framework.Audio;
using MelvoTra.Games.Audio;

namespace MelvoTra.Games.StandardAudio
{
    public class GameAudio : IGameAudio, IDisposable
    {
        SoundEffect _sound = null;

        public void Load(IContentManager contentManager, string name)
        {
        }

        private string fileName = string.Empty;

        public float Volume { get; set; }

        public void Play()
        {
            // With no effect held, Play does nothing. Pitch and pan stay at zero.
            if (null != _sound) _sound.Play(Volume, 0.0F, 0.0F);
        }

        public void Pause()
        {
            throw new NotSupportedException();
        }

        public void Stop()
        {
            throw new NotSupportedException();
        }


        public object AudioInformation
        {
            get
            {
                return _sound;
            }
            set
            {
                // Any value that is not a SoundEffect, null included, clears the held effect.
                _sound = value as SoundEffect;
            }
        }

        public void Dispose()
        {
            // With no effect held, nothing is disposed.
            IDisposable disposableAudio = AudioInformation as IDisposable;
            if (null != disposableAudio) disposableAudio.Dispose();
        }
    }
}
