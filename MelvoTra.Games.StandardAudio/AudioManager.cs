using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using MelvoTra.Games.Audio;

namespace MelvoTra.Games.StandardAudio
{
    /// <summary>
    /// Loads audio clips embedded as resources in the game's own assembly and wraps each found one
    /// in a GameAudio tied to this manager's engine.
    /// </summary>
    public class AudioManager : IAudioManager
    {
        public AudioManager(IGameEngine engine)
        {
            Engine = engine;
        }

        private AudioManager()
        {
        }

        public IGameEngine Engine
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns null rather than throwing when the resource is absent, so callers can try other
        /// extensions.
        /// </summary>
        private IGameAudio GetGameAudio(string name)
        {
            Assembly gameAssembly = Engine.Game.GetType().Assembly;
            string assemblyName = gameAssembly.FullName.Substring(0, gameAssembly.FullName.IndexOf(','));

            // Builds a component path such as "MyGame;component/Content/theme.mp3" from the
            // assembly name, the content folder and the file name.
            string path = string.Format("{0};component/{1}/{2}", assemblyName, Engine.ContentManager.ContentLocation, name);
            Uri location = new Uri(path, UriKind.Relative);

            StreamResourceInfo file = Application.GetResourceStream(location);
            if (file == null) return null;
            return new GameAudio(file.Stream, Engine);
        }

        /// <summary>
        /// Tries the .mp3 resource first and falls back to .wma; the first match wins, so an mp3
        /// hides a same-named wma.
        /// </summary>
        public IGameAudio LoadSong(string name)
        {
            IGameAudio returnValue = GetGameAudio(string.Format("{0}.mp3", name));
            if (returnValue != null) return returnValue;

            returnValue = GetGameAudio(string.Format("{0}.wma", name));
            if (returnValue != null) return returnValue;

            throw new NullReferenceException(
                string.Format(
                    "Could not find content: {0}.mp3 or {0}.wma, note: Since we are loading from a resource, the extension must be lowercase and the name must match the case of the file.",
                    name));
        }

        /// <summary>
        /// Sounds use exactly the same lookup as songs.
        /// </summary>
        public IGameAudio LoadSound(string name)
        {
            return LoadSong(name);
        }
    }

    /// <summary>
    /// Plays one stream through a MediaElement that it places inside the engine's Canvas.
    /// </summary>
    public class GameAudio : IGameAudio, IDisposable
    {
        private readonly Stream _audioStream;
        private readonly Canvas _container;

        public object AudioInformation
        {
            get;
            set;
        }

        public GameAudio(Stream stream, IGameEngine engine)
        {
            _audioStream = stream;

            MediaElement media = new MediaElement();
            // The engine object itself must be a Canvas; any other engine type makes construction
            // fail.
            _container = engine as Canvas;
            if (_container == null)
                throw new NullReferenceException("GameEngine must inherit from UIElement");
            
            // AudioInformation must be set before the next line, because the MediaElement property
            // reads the element back from it.
            AudioInformation = media;
            _container.Children.Add(MediaElement);

            Volume = 1.0f;
        }

        public void Load(IContentManager contentManager, string name)
        {
        }

        /// <summary>
        /// Every playback member reaches the element through this cast, so AudioInformation is its
        /// only storage.
        /// </summary>
        private MediaElement MediaElement
        {
            get
            {
                return AudioInformation as MediaElement;
            }
        }

        public void Play()
        {
            if (MediaElement.CurrentState == System.Windows.Media.MediaElementState.Stopped || MediaElement.CurrentState == System.Windows.Media.MediaElementState.Paused || MediaElement.CurrentState == System.Windows.Media.MediaElementState.Closed)
            {
                // A paused clip resumes where it was; a stopped or finished one starts again from
                // the beginning of its stream.
                if (MediaElement.CurrentState != System.Windows.Media.MediaElementState.Paused)
                {
                    // Rewinding is needed because an earlier playback has already moved the stream
                    // position.
                    _audioStream.Position = 0;
                    MediaElement.SetSource(_audioStream);
                }
                MediaElement.Play();
            }
        }

        public void Pause()
        {
            // Pause and Stop only act while playing; in any other state the call does nothing.
            if (MediaElement.CurrentState == System.Windows.Media.MediaElementState.Playing)
                MediaElement.Pause();
        }

        public void Stop()
        {
            if (MediaElement.CurrentState == System.Windows.Media.MediaElementState.Playing)
                MediaElement.Stop();
        }

        public float Volume
        {
            get
            {
                // MediaElement keeps volume as a double, so it is narrowed to float here.
                return (float)MediaElement.Volume;
            }
            set
            {
                MediaElement.Volume = value;
            }
        }

        public void Dispose()
        {
            // The element is disposed only if it implements IDisposable; the stream is always
            // disposed.
            IDisposable disposableAudioInformation = AudioInformation as IDisposable;
            if (disposableAudioInformation != null)
                disposableAudioInformation.Dispose();
            _audioStream.Dispose();
        }
    }
}
