/*
 * Abstract base for image sprites that keeps a texture list, a color key and an image index;
 * subclasses supply Load and AddImage, which take a content manager and a resource name.
 */
using System.Collections.Generic;

namespace MelvoTra.Games.Drawables
{
    public abstract class SpriteImageBase : SpriteBase, ISpriteImage 
    {
        public SpriteImageBase() 
        {

            // The list starts empty rather than null, so derived classes can add to it straight
            // away.
            TextureList = new List<ITexture>();
        }

        public virtual Color ColorKey { get; set; }

        public virtual List<ITexture> TextureList { get; set; }

        public virtual int ImageIndex { get; set; }

        public abstract void Load(IContentManager contentManager, string name);

        public abstract int AddImage(IContentManager contentManager, string name);

        
    }
}
