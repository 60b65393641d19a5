using MelvoTra.Games.Audio;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games
{
    /// <summary>
    /// Creates platform-specific assets so game code depends only on the interfaces. Each Create
    /// call makes a new object, and the shape methods all return ISpriteShape, differing only in
    /// the kind of shape built.
    /// </summary>
    public interface IAssetFactory
    {

        /// <summary>
        /// Creates a new IGameAudio object that is used to represent audio files.
        /// </summary>
        /// <returns>An instance of an IGameAudio object.</returns>
        /// <seealso cref="IAudioManager" />
        /// <seealso cref="IGameAudio" />
        IGameAudio CreateAudioInstance();


        /// <summary>
        /// Creates a new ISpriteImage object.
        /// </summary>
        ISpriteImage CreateSpriteImage();

        /// <summary>
        /// Creates a new ISpriteText object.
        /// </summary>
        /// <returns>An instance of an ISpriteText object</returns>
        /// <seealso cref="IDisplay" />
        /// <seealso cref="ISpriteFont" />
        ISpriteText CreateText();

        /// <summary>
        /// Creates a new ISpriteShape object.
        /// </summary>
        /// <returns>An instance of an ISpriteShape use to represent a rectangle.</returns>
        ISpriteShape CreateRectangle();

        /// <summary>
        /// Creates a new ISpriteShape object.
        /// </summary>
        /// <returns>An instance of an ISpriteShape use to represent a polygon.</returns>
        ISpriteShape CreatePolygon();


        /// <summary>
        /// Creates a new ISpriteShape object.
        /// </summary>
        /// <returns>An instance of an ISpriteShape use to represent a LineList.</returns>
        ISpriteShape CreateLineList();

        /// <summary>
        /// Creates a new ISpriteShape object.
        /// </summary>
        /// <returns>An instance of an ISpriteShape use to represent a circle.</returns>
        ISpriteShape CreateCircle();

        /// <summary>
        /// Creates a new ISpriteShape object.
        /// </summary>
        /// <returns>An instance of an ISpriteShape use to represent an ellipse.</returns>
        ISpriteShape CreateEllipse();

        /// <summary>
        /// Creates a font object; filling it with a font is left to the caller or a content
        /// manager.
        /// </summary>
        ISpriteFont CreateFont();
        /// <summary>
        /// Builds a content manager bound to the given engine.
        /// </summary>
        IContentManager CreateContentManager(IGameEngine game);

    }
}
