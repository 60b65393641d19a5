/*
 * Plays a sound file through the native PlaySoundW function of coredll.dll. Load must run first:
 * it resolves the name to a full path and stores it, and Play passes that stored path to the
 * native call.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using MelvoTra.Games.Audio;

namespace MelvoTra.Games.StandardAudio
{
    public class GameAudio : IGameAudio, IDisposable
    {
        private string fileName = string.Empty;

        [DllImport("coredll.dll")]
        private static extern int PlaySoundW(string lpszName, int hModule,
          int dwFlags);

        #region IGameAudio Members

        public void Load(IContentManager contentManager, string name)
        {
            fileName = contentManager.GetFullPath(name);
        }

        public void Play()
        {
            // Flags of 0 make PlaySoundW synchronous, so the call runs on a new thread and Play
            // returns at once.
            new Thread(() =>
            {
                PlaySoundW(fileName, 0, 0);
            }).Start();
        }

        public void Pause()
        {
            throw new NotImplementedException();
        }

        private float volume;
        public float Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        public void Stop()
        {
            throw new NotImplementedException();
        }

        private System.Object audioInformation;
        public System.Object AudioInformation
        {
            get { return audioInformation; }
            set { audioInformation = value; }
        }

        #endregion

        /// <summary>
        /// Releases only AudioInformation, and only when it implements IDisposable; any other value
        /// is left alone.
        /// </summary>
        public void Dispose()
        {
            var disposable = AudioInformation as IDisposable;
            if (disposable != null)
                disposable.Dispose();

        }
    }
}
