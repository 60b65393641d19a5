/*
 * Loads game content: textures, audio and sprite images. GetTexture tries the given name, then the
 * name plus ".png", then plus ".bmp". Each try looks first for a resource embedded in the game's
 * assembly, then for a file under ContentLocation beside the executing assembly. Bitmaps are
 * resized by the display scale factor before being wrapped in a Texture. Audio and images come
 * from the engine's asset factory and receive this manager in their Load call. Engine.Game and
 * Engine.Display must be set before textures load.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using MelvoTra.Games.Audio;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.WM5 {
    public class ContentManager : IContentManager {
        public ContentManager(IGameEngine engine) {
            AssetFactory = engine.AssetFactory;
            Engine = engine;
        }

        #region IContentManager Members

        public IGameEngine Engine { get; set; }

        public ISpriteFont GetFont(string name) {
            return new SpriteFont();
        }

        /// <summary>
        /// Joins folder, ContentLocation and name with the separator even when ContentLocation is
        /// empty, unlike LoadTextureFromFile.
        /// </summary>
        public string GetFullPath(string name) {
            string folder = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            return string.Format("{0}{3}{1}{3}{2}", folder, ContentLocation, name, Path.DirectorySeparatorChar);
        }

        private ITexture LoadTexture(string name) {
            ITexture texture = LoadTextureFromResource(name);
            if(texture != null)
                return texture;

            return LoadTextureFromFile(name);
        }

        private ITexture LoadTextureFromResource(string name) {
            // The leading slash becomes a dot, so "sprites/hero.png" with ContentLocation
            // "Content" in assembly "MyGame, Version=..." yields
            // "MyGame.Content.sprites.hero.png".
            if(!name.StartsWith("/")) name = string.Format("/{0}", name);

            Assembly gameAssembly = Engine.Game.GetType().Assembly;

            string resourcePath = string.Format("{0}.{1}{2}",
                gameAssembly.FullName.Substring(0, gameAssembly.FullName.IndexOf(',')),
                ContentLocation,
                name.Replace("/", "."));

            // A null stream means no such resource, and returning null lets LoadTexture fall back
            // to the file system.
            using (Stream resourceStream = gameAssembly.GetManifestResourceStream(resourcePath)) {
                if (resourceStream == null) return null;
                return ScaleTexture(new Bitmap(resourceStream));
            }
        }

        private ITexture LoadTextureFromFile(string name) {
            string path = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            // An empty ContentLocation is skipped here, so the file is looked for directly in the
            // assembly folder.
            if (!string.IsNullOrEmpty(ContentLocation))
                path += Path.DirectorySeparatorChar + ContentLocation;

            path += Path.DirectorySeparatorChar + name;

            Bitmap bitmap;

            // Any failure opening or decoding the file returns null, so GetTexture can go on to
            // the next extension.
            try {
                bitmap = new Bitmap(path);
            }
            catch {
                return null;
            }

            return ScaleTexture(bitmap);
        }

        private ITexture ScaleTexture(Bitmap bitmap) {

            //If the display is being scaled upwards, load it using scaling
            if (Engine.Display.ScaleFactor != Vector2.One) {
                // A 32x16 bitmap at scale (1.5, 1.5) becomes 48x24; the int casts truncate
                // fractional pixels.
                var newSize = new Size((int) (bitmap.Size.Width*Engine.Display.ScaleFactor.X),
                                       (int) (bitmap.Size.Height*Engine.Display.ScaleFactor.Y));

                var rescale = new Bitmap(newSize.Width, newSize.Height);
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(rescale)) {
                    graphics.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, newSize.Width, newSize.Height),
                                 new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                }

                // Only the rescaled copy is kept, so the source bitmap is released here.
                bitmap.Dispose();
                return new Texture {TextureInformation = rescale};
            }

            //otherwise just load it normally. :)
            return new Texture {TextureInformation = bitmap};
        }

        #endregion

        #region IContentManager Members

        public ITexture GetTexture(string name) {
            ITexture texture = LoadTexture(name);

            if (texture != null)
                return texture;

            texture = LoadTexture(string.Format("{0}.png", name));

            if (texture != null)
                return texture;

            texture = LoadTexture(string.Format ("{0}.bmp", name));

            if (texture != null)
                return texture;

            // Reached only after the plain, ".png" and ".bmp" names all fail in both the resource
            // and file lookups.
            throw new NullReferenceException(
                string.Format("Could not find asset with name: {0}, {0}.png,{0}.bmp.\r\n\r\n" +
                              "Name of asset is case sensitive, " +
                              "also for consistency make sure your extensions is in lower case.",
                              name));
        }

        public string ContentLocation { get; set; }

        public IAssetFactory AssetFactory { get; private set; }

        public IGameAudio LoadAudio(string name) {
            IGameAudio audio = AssetFactory.CreateAudioInstance();
            audio.Load(this, name);
            return audio;
        }

        public ISpriteImage LoadImage(string name) {
            ISpriteImage image = AssetFactory.CreateSpriteImage();
            image.Load(this, name);
            return image;
        }

        #endregion
    }
}
