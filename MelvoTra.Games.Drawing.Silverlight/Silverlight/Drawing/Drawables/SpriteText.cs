/*
 * Builds text drawables backed by a Silverlight TextBlock. Create stores the text, font, colour,
 * position and scale on the sprite, prepares the TextBlock with a foreground brush and a scale
 * transform, places it on the canvas according to origin, and keeps it in DrawInformation. Render
 * passes the sprite to the display's ISpriteText overload, which adds the block to the canvas.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Drawing.Silverlight;

namespace MelvoTra.Games.Silverlight.Drawing.Drawables
{
    public class SpriteText : SpriteTextBase
    {
        public static SpriteText Create(PointF position, Vector2 scale, string text, ISpriteFont font, Color foreColor, Origin origin)
        {
            SpriteText result = new SpriteText();
            result.Scale = scale;
            result.Font = font;
            result.Position = position;
            result.Text = text;
            result.ForeColor = foreColor;
            result.IsTransient = true;

            TextBlock textBlock = new TextBlock();
            textBlock.TextAlignment = TextAlignment.Center;

            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            textBlock.Text = text;
            textBlock.Foreground = new SolidColorBrush(foreColor.GetMediaColor());

            TransformGroup transforms = new TransformGroup();
            TranslateTransform translateTransform = new TranslateTransform();
            RotateTransform rotateTransform = new RotateTransform();
            ScaleTransform scaleTransform = new ScaleTransform();

            // The ScaleTransform resizes the rendered text around its top-left corner, e.g. scale
            // (0.5, 0.5) draws it at half size starting at the same canvas position.
            scaleTransform.ScaleX = scale.X;
            scaleTransform.ScaleY = scale.Y;
            transforms.Children.Add(translateTransform);
            transforms.Children.Add(rotateTransform);
            transforms.Children.Add(scaleTransform);
            textBlock.RenderTransform = transforms;

            // A centre origin shifts the block by half its size.
            if (origin == Origin.Center)
            {
                // The offsets use the block's ActualHeight and ActualWidth times scale, since the
                // transform changes its drawn size; e.g. an 80x20 block at scale 1 placed at (200,
                // 100) gets left 160, top 90.
                textBlock.SetValue(Canvas.TopProperty, result.Position.Y - textBlock.ActualHeight * scale.Y / 2.0);
                textBlock.SetValue(Canvas.LeftProperty, result.Position.X - textBlock.ActualWidth * scale.X / 2.0);
            }
            else
            {
                textBlock.SetValue(Canvas.TopProperty, (double)result.Position.Y);
                textBlock.SetValue(Canvas.LeftProperty, (double)result.Position.X);
            }
            result.DrawInformation = textBlock;
            return result;
        }

        /// <summary>
        /// Double dispatch into the display's ISpriteText overload.
        /// </summary>
        public override void Render(IDisplay display)
        {
            display.Render(this);
        }
    }
}
