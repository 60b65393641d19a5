// Stand-in for the Silverlight runtime (System.Windows.Media, Imaging): only the types and members
// the project's files call.
using System.Collections.Generic;
using System.IO;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        public override string ToString() { return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B); }
    }

    public enum MediaElementState { Closed, Opening, Buffering, Playing, Paused, Stopped }

    public class Brush : DependencyObject
    {
    }

    public class SolidColorBrush : Brush
    {
        /// <summary>
        /// Only this constructor exists here, while Silverlight's SolidColorBrush also has a
        /// parameterless one.
        /// </summary>
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class ImageSource : DependencyObject
    {
    }

    public class Transform : DependencyObject
    {
    }

    public class TransformGroup : Transform
    {
        public TransformGroup() { Children = new List<Transform>(); }
        public List<Transform> Children { get; private set; }
    }

    /// <summary>
    /// This stub has no X or Y offset, unlike Silverlight's TranslateTransform, and RotateTransform
    /// below likewise has no Angle.
    /// </summary>
    public class TranslateTransform : Transform
    {
    }

    public class RotateTransform : Transform
    {
    }

    public class ScaleTransform : Transform
    {
        public ScaleTransform() { ScaleX = 1; ScaleY = 1; }
        public double ScaleX { get; set; }
        public double ScaleY { get; set; }
    }

    public class Geometry : DependencyObject
    {
    }

    public class LineGeometry : Geometry
    {
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
    }

    public class PointCollection : List<Point>
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapSource : ImageSource
    {
        public int PixelWidth { get; private set; }
        public int PixelHeight { get; private set; }

        /// <summary>
        /// Decodes the image (with System.Drawing) for its pixel size.
        /// </summary>
        public void SetSource(Stream streamSource)
        {
            using (var image = System.Drawing.Image.FromStream(streamSource))
            {
                PixelWidth = image.Width;
                PixelHeight = image.Height;
            }
        }
    }

    public class BitmapImage : BitmapSource
    {
    }
}
