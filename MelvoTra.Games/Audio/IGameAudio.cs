using System;
using System.Linq;

namespace MelvoTra.Games.Audio
{
    /// <summary>
    /// Audio strategy
    /// </summary>
    public interface IGameAudio:IDisposable
    {
        /// <summary>
        /// Holds engine-specific audio data set by the concrete implementation, so callers never
        /// depend on a device type.
        /// </summary>
        object AudioInformation { get; set; }

        /// <summary>
        /// Loads the named asset through the given content manager; call before Play.
        /// </summary>
        void Load(IContentManager contentManager, string name);

        /// <summary>
        /// Play the audio.
        /// </summary>
        void Play();

        /// <summary>
        /// Pause the audio.
        /// </summary>
        void Pause();

        /// <summary>
        /// Stop the audio.
        /// </summary>
        void Stop();

        /// <summary>
        /// Volume setting from 0.0 to 1.0
        /// </summary>
        float Volume { get; set; }
    }
}
