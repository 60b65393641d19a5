/*
 * Attaches a new translate, rotate and scale transform group, all left at their default values, to
 * the control held in DrawInformation. It then hands the shape to the display.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.Silverlight.GameEngine.Drawables
{
    public class SpriteShape : SpriteShapeBase
    {
        /// <summary>
        /// Subclasses must set DrawInformation to a UIElement before calling this.
        /// </summary>
        public override void Render(IDisplay display)
        {
            UIElement control = DrawInformation as UIElement;
            
            TransformGroup group = new TransformGroup();
            TranslateTransform translate = new TranslateTransform();
            RotateTransform rotate = new RotateTransform();
            ScaleTransform scale = new ScaleTransform();
            group.Children.Add(translate);
            group.Children.Add(rotate);
            group.Children.Add(scale);
            control.RenderTransform = group;
            
            display.Render(this);
        }
    }
}
