using System;

using MelvoTra.Games.Audio;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games
{
    /// <summary>
    /// Resolves content names against ContentLocation and loads audio, images, textures and fonts.
    /// </summary>
    public interface IContentManager
    {
        #region Properties
        




        /// <summary>
        /// Factory used to create the asset objects this manager returns.
        /// </summary>
        IAssetFactory AssetFactory { get;}

        /// <summary>
        /// Gets or sets the content path to the game.
        /// </summary>
        /// <value>The content path to the game as a <see cref="System.String"/>.</value>
        /// <seealso cref="IContentManager" />
        string ContentLocation { get; set; }
        #endregion






        #region Methods

        /// <summary>
        /// Loads the specified audio file.
        /// </summary>
        /// <returns>An IGameAudio object.</returns>
        /// <seealso cref="IAudioManager" />
        /// <seealso cref="IGameAudio" />
        IGameAudio LoadAudio(string name);




        /// <summary>
        /// Loads the specified image.
        /// </summary>
        /// <param name="name">The name of the gfx resource to load.</param>
        /// <returns>An instance of a class that implements ISpriteImage.</returns>
        ISpriteImage LoadImage(string name);



        /// <summary>
        /// Engine that owns this manager. It is settable, so it can be wired after construction.
        /// </summary>
        IGameEngine Engine {get;set;}

        /// <summary>
        /// Gets an instance of an ITexture using the specified resource name.
        /// </summary>
        /// <param name="name">The name of the gfx resource to be loaded.</param>
        /// <returns>An instance of the ITexture.</returns>
        /// <seealso cref="ITexture" />
        ITexture GetTexture(string name);


        /// <summary>
        /// Retrieves the fully qualified path and filename for the specified name
        /// </summary>
        /// <param name="name">The name of the file to search</param>
        /// <returns>string containing the fully qualified path and filename</returns>
        string GetFullPath(string name);

        /// <summary>
        /// Gets a font by name
        /// </summary>
        /// <param name="name">The name of the font</param>
        ISpriteFont GetFont(string name);

        #endregion



    }
}
