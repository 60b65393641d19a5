/*
 * Bitmap sprite that holds a list of textures, shows the one at ImageIndex, and sizes itself from
 * that texture's pixel dimensions multiplied by Scale. Load appends a texture and, for
 * bounding-circle sprites, rebuilds eight collision points around the centre.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.ZuneHD.Drawables
{
    /// <summary>
    /// Zune HD implimentation
    /// </summary>
    public class SpriteImage : SpriteImageBase
    {
        public override void Load(IContentManager contentManager, string name)
        {
            ITexture Texture = contentManager.GetTexture(name);
            TextureList.Add(Texture);
            
            // Cleared first so that a repeated Load does not add a second set of points.
            CollisionDetectionPoints.Clear();

            if (CollisionShape == CollisionShapes.BoundingCircle)
            {
                double angleStep = 45 * (System.Math.PI / 180);
                // Integer division: a scaled width of 33 gives a radius of 16.
                int radius = Size.Width / 2;
                for (float c = 0; c < 8; c++)
                {
                    // Sine feeds x and cosine y, so the eight points start at (0, radius) and
                    // reach (radius, 0) at c = 2, each 45 degrees apart.
                    CollisionDetectionPoints.Add(new Location(System.Math.Sin(angleStep * c) * radius, System.Math.Cos(angleStep * c) * radius));
                }
            }
        }

        public ITexture Texture
        {
            get { return TextureList[ImageIndex]; }
        }

        public override Size Size
        {
            get
            {
                // Assumes the texture holds a Texture2D; any other object makes texture2D null and
                // throws.
                Texture2D texture2D = Texture.TextureInformation as Texture2D;
                return new Size(texture2D.Width * Scale.X, texture2D.Height * Scale.Y);
            }
            set
            {
                throw new Exception("Setting size of bitmap not supported.");
            }
        }

        public override Size UnscaledSize
        {
            get
            {
                // A 64-pixel texture at Scale.X 1.5 reports width 96 from Size and 64 after
                // dividing back, truncated to int.
                return new Size((int)(Size.Width / Scale.X), (int)(Size.Height / Scale.Y));
            }
            set
            {
                throw new Exception("Setting size of bitmap not supported.");
            }
        }

        public override int AddImage(IContentManager contentManager, string name)
        {
            TextureList.Add(contentManager.GetTexture(name));
            // Returns the count after adding, which is one more than the new image's index: with
            // one texture already loaded, it returns 2 for index 1.
            return TextureList.Count;
        }

        public override void Render(IDisplay display)
        {
            display.Render(this);
        }
    }
}
