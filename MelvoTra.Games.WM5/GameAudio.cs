/*
 * Plays WAV files through the platform's PlaySoundW, resolving the file path through the content
 * manager when a sound is loaded.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using MelvoTra.Games;
using MelvoTra.Games.Audio;

namespace MelvoTra.Games.WM5
{
    public class GameAudio : IGameAudio
    {
        /// <summary>
        /// Empty until Load runs.
        /// </summary>
        private string fileName = string.Empty;

        #region IGameAudio Members

        [DllImport("coredll.dll")]
        static extern int PlaySoundW(string lpszName, int hModule, int dwFlags);

        public void Load(IContentManager contentManager, string name)
        {
            // Adds the extension when it is missing, checked case-insensitively: "boom" becomes
            // "boom.wav", while "Boom.WAV" stays as is.
            if (!name.ToLower().EndsWith(".wav"))
                name += ".wav";
            fileName = contentManager.GetFullPath(name);
            Volume = 1;
        }

        public void Play()
        {
            // Flags 0 play the sound synchronously, so each call gets its own thread and the
            // caller does not block until the sound ends.
            new Thread(() => PlaySoundW(fileName, 0, 0)).Start();
        }

        public void Pause()
        {
        }

        private float _volume;
        public float Volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        public void Stop()
        {
        }

        private object _audioInformation;
        public object AudioInformation
        {
            get { return _audioInformation; }
            set { _audioInformation = value; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (AudioInformation is IDisposable)
                ((IDisposable) AudioInformation).Dispose();
        }

        #endregion

    }
}
