using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.Silverlight.GameEngine.Drawables
{
    /// <summary>
    /// Bitmap sprite whose size comes from the loaded texture times Scale.
    /// </summary>
    public class SpriteImage : SpriteImageBase
    {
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

        private Image _image;
        private ITexture _texture;

        /// <summary>
        /// Size reads the texture at ImageIndex, so the circle points must be built after the
        /// texture is in TextureList.
        /// </summary>
        public override void Load(IContentManager contentManager, string name)
        {
            // GetTexture throws if the asset is missing, so _texture is never null after this
            // line. Like AddImage, Load adds the texture to TextureList.
            _texture = contentManager.GetTexture(name);
            TextureList.Add(_texture);
            _image = new Image();
            _image.Source = _texture.TextureInformation as ImageSource;
            CollisionDetectionPoints.Clear();
            if(CollisionShape == CollisionShapes.Circle)
            {
                // Eight points spaced 45° apart (π/4 radians) around the centre. For a width of 40
                // the radius is 20, giving (20,0), (14.1,14.1) and so on.
                var angle = System.Math.PI/4; //degree to rad for 45 degree
                var radius = Size.Width/2;
                for (float i = 0; i < 8; i++)
                {
                    var y = System.Math.Sin(angle*i)*radius;
                    var x = System.Math.Cos(angle*i)*radius;

                    // Location is built with the sine value first.
                    CollisionDetectionPoints.Add(new Location(y, x));
                }
            }

        }

        /// <summary>
        /// Returns the index of the new texture. For example, an empty list returns 0.
        /// </summary>
        public override int AddImage(IContentManager contentManager, string name)
        {
            var texture = contentManager.GetTexture(name);
            TextureList.Add(texture);
            return TextureList.Count - 1;
        }

        public override int ImageIndex
        {
            get
            {
                return base.ImageIndex;
            }
            set
            {
                // Drops the cached draw element so the next render picks up the new frame.
                var disposable = DrawInformation as System.IDisposable;
                if(disposable != null)
                {
                    disposable.Dispose();
                    DrawInformation = null;
                }
                CollisionDetectionPoints.Clear();
                base.ImageIndex = value;
                // Circle points are rebuilt only when there are textures in the list. They use the
                // new image's Size.
                if(TextureList.Count > 0 && CollisionShape == CollisionShapes.Circle)
                {
                    var angle = System.Math.PI / 4; //degree to rad for 45 degree
                    var radius = Size.Width / 2;
                    for (float i = 0; i < 8; i++)
                    {
                        var y = System.Math.Sin(angle * i) * radius;
                        var x = System.Math.Cos(angle * i) * radius;

                        CollisionDetectionPoints.Add(new Location(y, x));
                    }
                }
            }
        }

        public ITexture Texture
        {
            get
            {
                // ImageIndex must be less than the TextureList count, or the indexer throws.
                return TextureList[ImageIndex];
            }
        }

        #region ISpriteImage Members
        /// <summary>
        /// The size of the image
        /// Scalable
        /// </summary>
        public override Size Size
        {
            // Size is already scaled. For example, a 32-pixel bitmap at scale 2 reports a width of
            // 64.
            get
            {
                var image = Texture.TextureInformation as BitmapImage;
                return new Size(image.PixelWidth * Scale.X, image.PixelHeight * Scale.Y);
            }
            set
            {
                throw new System.Exception("Setting size of bitmap not supported.");
            }
        }

        /// <summary>
        /// Unscaled size of the image
        /// </summary>
        public override Size UnscaledSize
        {
            get
            {
                // Dividing by Scale undoes the scaling. The int cast truncates any fraction.
                return new Size((int)(Size.Width / Scale.X), (int)(Size.Height / Scale.Y));
            }
            set
            {
                throw new System.Exception("Setting size of bitmap not supported.");
            }
        }

        #endregion

        public override void Render(IDisplay display)
        {
            _image.Source = Texture.TextureInformation as ImageSource;
            DrawInformation = _image;
            // The scale here comes from Scale, while the centre offset below uses the
            // already-scaled Size.
            TransformGroup group = new TransformGroup();
            TranslateTransform translate = new TranslateTransform();
            RotateTransform rotate = new RotateTransform();
            ScaleTransform scale = new ScaleTransform();
            scale.ScaleX = Scale.X;
            scale.ScaleY = Scale.Y;
            group.Children.Add(translate);
            group.Children.Add(rotate);
            group.Children.Add(scale);
            _image.RenderTransform = group;
            
            if(Origin == Origin.Center)
            {
                _image.SetValue(Canvas.TopProperty, (double) (Position.Y - Size.Height/2));
                _image.SetValue(Canvas.LeftProperty, (double) (Position.X - Size.Width/2));
            }
            else
            {
                _image.SetValue(Canvas.TopProperty, (double)Position.Y);
                // TopCenter puts the middle of the top edge at Position.
                _image.SetValue(Canvas.LeftProperty, (double)(Origin == Origin.TopCenter ? Position.X - Size.Width / 2 : Position.X));
            }
            display.Render(this);
        }
    }
}
