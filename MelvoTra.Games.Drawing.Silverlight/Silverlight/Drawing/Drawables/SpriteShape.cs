/*
 * Builds rectangle and circle drawables backed by Silverlight Rectangle and Ellipse elements. Each
 * factory records the shape's data on the sprite and creates the element, giving it a stroke or
 * fill brush only for colours that are not Color.Transparent. It then places the element with
 * Canvas.Left and Canvas.Top and stores it in DrawInformation. The rectangle overloads all end in
 * the six-argument CreateRectangle, defaulting to a transparent fill and a top-left origin. Render
 * hands the sprite back to the display's ISpriteShape overload, which puts the element on the
 * canvas.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Drawing.Silverlight;

namespace MelvoTra.Games.Silverlight.Drawing.Drawables
{
    public class SpriteShape : SpriteShapeBase
    {
        public static SpriteShape CreateRectangle(Rectangle rect, Vector2 scaleFactor, Color lineColor, int width)
        {
            return CreateRectangle(rect, scaleFactor, lineColor, width, Origin.TopLeft);
        }

        public static SpriteShape CreateRectangle(Rectangle rect, Vector2 scaleFactor, Color fillColor, Color lineColor, int width)
        {
            return CreateRectangle(rect, scaleFactor, fillColor, lineColor, width, Origin.TopLeft);
        }

        public static SpriteShape CreateRectangle(Rectangle rect, Vector2 scaleFactor, Color lineColor, int width, Origin origin)
        {
            return CreateRectangle(rect, scaleFactor, Color.Transparent, lineColor, width, origin);
        }

        /// <summary>
        /// Size and Position below are read from result only after Rect, Scale and Origin have been
        /// assigned to it.
        /// </summary>
        public static SpriteShape CreateRectangle(Rectangle rect, Vector2 scaleFactor, Color fillColor, Color lineColor, int width, Origin origin)
        {
            SpriteShape result = new SpriteShape();
            result.Scale = scaleFactor;
            result.ShapeType = ShapeType.Rectangle;
            result.Origin = origin;
            result.Rect = rect;
            result.BorderColor = lineColor;
            result.BorderWidth = width;
            result.FillColor = fillColor;
            result.IsTransient = true;

            System.Windows.Shapes.Rectangle rectangle = new System.Windows.Shapes.Rectangle();
            rectangle.Width = result.Size.Width;
            rectangle.Height = result.Size.Height;
            // Color.Transparent stands for no border: no Stroke is set and width is ignored, so
            // the same path serves outline-only and fill-only rectangles.
            if (lineColor != Color.Transparent)
            {
                rectangle.Stroke = new SolidColorBrush(lineColor.GetMediaColor());
                rectangle.StrokeThickness = width;
            }
            if (fillColor != Color.Transparent)
                rectangle.Fill = new SolidColorBrush(fillColor.GetMediaColor());

            // Translate, rotate and scale are all left at identity, so the element draws at its
            // set size; in the group they apply in this order: translate, then rotate, then scale.
            TransformGroup transforms = new TransformGroup();
            TranslateTransform translateTransform = new TranslateTransform();
            RotateTransform rotateTransform = new RotateTransform();
            ScaleTransform scaleTransform = new ScaleTransform();
            transforms.Children.Add(translateTransform);
            transforms.Children.Add(rotateTransform);
            transforms.Children.Add(scaleTransform);
            rectangle.RenderTransform = transforms;

            // Rect stores a centre origin's Position at the middle, so half the size is subtracted
            // to put the rectangle's top-left corner at rect's, e.g. size 100x40 at (200, 100)
            // gives left 150, top 80.
            if (origin == Origin.Center)
            {
                // Canvas.Top and Canvas.Left hold doubles, hence the casts.
                rectangle.SetValue(Canvas.TopProperty, (double)(result.Position.Y - result.Size.Height / 2));
                rectangle.SetValue(Canvas.LeftProperty, (double)(result.Position.X - result.Size.Width / 2));
            }
            else
            {
                rectangle.SetValue(Canvas.TopProperty, (double)result.Position.Y);
                rectangle.SetValue(Canvas.LeftProperty, (double)result.Position.X);
            }
            result.DrawInformation = rectangle;
            return result;
        }

        /// <summary>
        /// Unlike the rectangle, the circle scales its own size and position by scaleFactor instead
        /// of reading Size and Position back from the sprite.
        /// </summary>
        public static SpriteShape CreateCircle(PointF position, Vector2 scaleFactor, int radius, Color fillColor, Color borderColor, int width, Origin origin)
        {
            SpriteShape result = new SpriteShape();
            result.Scale = scaleFactor;
            result.ShapeType = ShapeType.Circle;
            result.IsTransient = true;

            Ellipse ellipse = new Ellipse();
            if (borderColor != Color.Transparent)
            {
                ellipse.Stroke = new SolidColorBrush(borderColor.GetMediaColor());
                ellipse.StrokeThickness = width;
            }
            if (fillColor != Color.Transparent)
                ellipse.Fill = new SolidColorBrush(fillColor.GetMediaColor());
            // The ellipse spans the diameter, and like the rectangle it is scaled onto the canvas.
            ellipse.Width = 2 * radius * scaleFactor.X;
            ellipse.Height = 2 * radius * scaleFactor.Y;
            // E.g. position (100, 60), radius 10 and scale (0.5, 0.5) give a 10x10 ellipse;
            // TopLeft puts it at left 50, top 30, while Center gives left (100-10)*0.5 = 45, top
            // (60-10)*0.5 = 25.
            if (origin == Origin.Center)
            {
                // A centre origin shifts the ellipse by the radius.
                ellipse.SetValue(Canvas.TopProperty, (double)((position.Y - radius) * scaleFactor.Y));
                ellipse.SetValue(Canvas.LeftProperty, (double)((position.X - radius) * scaleFactor.X));
            }
            else
            {
                ellipse.SetValue(Canvas.TopProperty, (double)(position.Y * scaleFactor.Y));
                ellipse.SetValue(Canvas.LeftProperty, (double)(position.X * scaleFactor.X));
            }
            result.DrawInformation = ellipse;
            return result;
        }

        public static SpriteShape CreateCircle(PointF position, Vector2 scaleFactor, int radius, Color borderColor, int width)
        {
            // Outline-only circle anchored at its bounding box's top-left.
            return CreateCircle(position, scaleFactor, radius, Color.Transparent, borderColor, width, Origin.TopLeft);
        }

        /// <summary>
        /// Double dispatch: passing this to display.Render selects the ISpriteShape overload.
        /// </summary>
        public override void Render(IDisplay display)
        {
            display.Render(this);
        }
    }
}
