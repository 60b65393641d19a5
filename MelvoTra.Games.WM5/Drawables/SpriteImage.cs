/*
 * Bitmap sprite that draws one of a list of loaded textures, chosen by ImageIndex, and takes its
 * size from that bitmap. When the collision shape is a circle, it keeps eight collision points
 * around the centre. Those points are rebuilt whenever the shape, the image index or the loaded
 * textures change, because the radius comes from the current image's width. Changing the image or
 * the rotation releases any cached draw information, so the display builds it again.
 */
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.WM5.Drawables
{
    public class SpriteImage : SpriteImageBase
    {
        private float _rotation = 0;

        public SpriteImage()
        {
            IsVisible = true;
            Origin = Origin.Center;
            Force = Vector2.Zero;
            ColorKey = Color.Transparent;
            IsStatic = false;
            Position = PointF.Origin;
            Mass = 1;
            Torque = 0;
            ImageIndex = 0;
            CollisionShape = CollisionShapes.Rectangle;
        }

        public override CollisionShapes CollisionShape
        {
            get
            {
                return base.CollisionShape;
            }
            set
            {
                CollisionDetectionPoints.Clear();
                // Size reads the current texture, so the points cannot be worked out before any
                // texture is loaded; they stay empty until ImageIndex or Load builds them. A
                // 64-pixel-wide image gives radius 32.
                if (TextureList != null && TextureList.Count > 0 && value == CollisionShapes.Circle)
                {
                    double angleStep = (System.Math.PI/4);
                    int radius = this.Size.Width/2;
                    for (float i = 0; i < 8; i++)
                        CollisionDetectionPoints.Add(new Location((System.Math.Sin(angleStep*i)*radius), (System.Math.Cos(angleStep*i)*radius)));
                }
                base.CollisionShape = value;
            }
        }

        public override int ImageIndex
        {
            get
            {

                return base.ImageIndex;
            }
            set
            {
                // The cached draw data belongs to the previous image, so it is disposed and
                // dropped before the index changes.
                var disposable = DrawInformation as System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                    DrawInformation = null;
                }
                CollisionDetectionPoints.Clear();
                base.ImageIndex = value;
                // Points are worked out from Size once ImageIndex is the new one, so they match
                // the new image's width.
                if (TextureList.Count > 0
                    && CollisionShape == CollisionShapes.Circle)
                {
                    double angleStep = (System.Math.PI / 4);
                    int radius = this.Size.Width / 2;
                    for (float i = 0; i < 8; i++)
                        CollisionDetectionPoints.Add(new Location((System.Math.Sin(angleStep * i) * radius), (System.Math.Cos(angleStep * i) * radius)));
                }
            }
        }

        public override void Load(IContentManager contentManager, string name)
        {
            // The new texture is appended, and the points are rebuilt from the width of the image
            // at ImageIndex. That is the new texture only when it lands at that index, as on the
            // first load with index 0.
            var texture = contentManager.GetTexture(name);
            TextureList.Add(texture);
            CollisionDetectionPoints.Clear();
            if (CollisionShape == CollisionShapes.Circle)
            {
                double angleStep = (System.Math.PI/4);
                int radius = this.Size.Width/2;
                for (float j = 0; j < 8; j++)
                    CollisionDetectionPoints.Add(new Location((System.Math.Sin(angleStep*j)*radius), (System.Math.Cos(angleStep*j)*radius)));
            }
        }

        /// <summary>
        /// Appends a texture without changing ImageIndex or the collision points, and returns its
        /// position; after one Load, the first AddImage returns 1.
        /// </summary>
        public override int AddImage(IContentManager contentManager, string name)
        {
            var texture = contentManager.GetTexture(name);
            TextureList.Add(texture);
            return TextureList.Count - 1;
        }

        public override float Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                // An unchanged angle keeps the cached draw data.
                if (_rotation == value)
                    return;
                _rotation = value;
                // Releasing the cached draw data makes the rotated image be built again on the next
                // render.
                var disposable = this.DrawInformation as System.IDisposable;
                if (disposable != null)
                    disposable.Dispose();
                this.DrawInformation = null;
            }
        }

        public ITexture Texture
        {
            get { return TextureList[ImageIndex];}
        }

        public override Size Size
        {
            get
            {
                // Pixel size of the bitmap at ImageIndex, so a texture must exist at that index.
                var bitmap = Texture.TextureInformation as System.Drawing.Bitmap;
                return new Size(bitmap.Width, bitmap.Height);
            }
            set { throw new System.Exception("Setting size of bitmap not supported."); }
        }

        public override Size UnscaledSize
        {
            get
            {
                // Divides the bitmap size by the display scale and truncates: a 64x32 bitmap at
                // scale 2 gives 32x16.
                return new Size((int)(Size.Width / Scale.X), (int)(Size.Height / Scale.Y));
            }
            set { throw new System.Exception("Setting size of bitmap not supported."); }
        }

        public override void Render(IDisplay display)
        {
            display.Render(this);

        }

        public override void Dispose()
        {
        }
    }
}
