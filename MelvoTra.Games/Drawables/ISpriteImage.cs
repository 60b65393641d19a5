/*
 * Sprite backed by a list of textures loaded through a content manager, with an index choosing
 * among them.
 */
using System.Collections.Generic;

namespace MelvoTra.Games.Drawables
{
    public interface ISpriteImage : ISprite
    {
        void Load(IContentManager contentManager, string name);

        Color ColorKey { get; set; }

        List<ITexture> TextureList { get; set; }
        int ImageIndex { get; set; }

        int AddImage(IContentManager contentManager, string name);
    }
}
