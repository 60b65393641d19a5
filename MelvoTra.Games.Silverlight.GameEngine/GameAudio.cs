using System;
using System.Windows.Controls;
using MelvoTra.Games.Audio;

namespace MelvoTra.Games.Silverlight.GameEngine
{
    /// <summary>
    /// Represents an audio resource.
    /// </summary>
    public class GameAudio : IGameAudio, IDisposable
    {
        /// <summary>
        /// Holds whatever the setter or Load last stored; it is typed as object, so Dispose acts on
        /// it only when it implements IDisposable.
        /// </summary>
        private object audio;

        /// <inherit />
        public object AudioInformation
        {
            get { return this.audio; }
            set { this.audio = value; }
        }

        /// <inherit />
        public void Load(IContentManager contentManager, string name)
        {
            // Each call replaces the stored object with a new MediaElement, which AudioInformation
            // then returns.
            this.audio = new MediaElement();
        }

        /// <inherit />
        public float Volume { get; set; }

        public void Play()
        {
        }

        /// <inherit />
        public void Pause()
        {
        }

        /// <inherit />
        public void Stop()
        {
        }

        public void Dispose()
        {
            // The as-cast gives null both for an unset field and for a non-disposable value, so
            // Dispose does nothing in those cases.
            var disposable = this.audio as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
