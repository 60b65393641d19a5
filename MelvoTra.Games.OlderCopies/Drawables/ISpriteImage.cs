/*
 * Declares a sprite backed by a list of textures loaded by name through an IContentManager, with
 * an int ImageIndex and a color key.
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
