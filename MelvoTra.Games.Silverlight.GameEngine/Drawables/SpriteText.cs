/*
 * Draws text sprites by building a new centred TextBlock on each Render call. The block is scaled
 * by the sprite's Scale, placed on the canvas according to its origin, and then passed to the
 * display.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.Silverlight.GameEngine.Drawables
{
    public class SpriteText : SpriteTextBase
    {
        public SpriteText()
        {
        }

        private TextBlock _textBlock;

        public override void Render(IDisplay display)
        {
            _textBlock = new TextBlock();
            _textBlock.TextAlignment = TextAlignment.Center;
            _textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            _textBlock.Text = Text;
            // ForeColor is applied without the transparent check that the shapes use.
            _textBlock.Foreground = new SolidColorBrush(Helpers.GetMediaColor(ForeColor));
            TransformGroup group = new TransformGroup();
            TranslateTransform translate = new TranslateTransform();
            RotateTransform rotate = new RotateTransform();
            ScaleTransform scale = new ScaleTransform();
            scale.ScaleX = Scale.X;
            scale.ScaleY = Scale.Y;
            group.Children.Add(translate);
            group.Children.Add(rotate);
            group.Children.Add(scale);
            _textBlock.RenderTransform = group;

            if (Origin == Origin.Center)
            {
                // The block is drawn scaled, so the offset is half its scaled size.
                _textBlock.SetValue(Canvas.TopProperty, (double)(Position.Y - _textBlock.ActualHeight * Scale.Y / 2));
                // With Scale.X 2, ActualWidth 40 and Position.X 100, the left edge is 100 - 40*2/2
                // = 60.
                _textBlock.SetValue(Canvas.LeftProperty, (double)(Position.X - _textBlock.ActualWidth * Scale.X / 2));
            }
            else if (Origin == Origin.TopCenter)
            {
                // TopCenter keeps Position on the top edge and centres horizontally using the
                // scaled width.
                _textBlock.SetValue(Canvas.TopProperty, (double)Position.Y);
                _textBlock.SetValue(Canvas.LeftProperty, (double)(Position.X - _textBlock.ActualWidth * Scale.X / 2));
            }
            else
            {
                // Any other origin treats Position as the bottom-right corner, offset by the
                // unscaled size. For example, ActualWidth 40 and ActualHeight 12 at (100,50) give
                // left 60 and top 38.
                _textBlock.SetValue(Canvas.TopProperty, (double)(Position.Y - _textBlock.ActualHeight));
                _textBlock.SetValue(Canvas.LeftProperty, (double)(Position.X - _textBlock.ActualWidth));
            }

            DrawInformation = _textBlock;
            display.Render(this);
        }
    }
}
