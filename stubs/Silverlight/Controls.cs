// Stand-in for the Silverlight runtime (System.Windows.Controls, Shapes): only the types and
// members the project's files call. Elements keep their properties; nothing is rendered.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace System.Windows.Controls
{
    public class UIElementCollection : IEnumerable<UIElement>
    {
        private readonly List<UIElement> _items = new List<UIElement>();
        public int Count { get { return _items.Count; } }
        public void Add(UIElement element) { _items.Add(element); }
        public void Clear() { _items.Clear(); }
        public IEnumerator<UIElement> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(); }
        public UIElementCollection Children { get; private set; }
        public Brush Background { get; set; }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty("Left");
        public static readonly DependencyProperty TopProperty = new DependencyProperty("Top");
    }

    public class TextBlock : FrameworkElement
    {
        public TextBlock() { FontSize = 11; Text = string.Empty; }
        public string Text { get; set; }
        public Brush Foreground { get; set; }
        public double FontSize { get; set; }
        public TextAlignment TextAlignment { get; set; }

        /// <summary>
        /// Text metrics without a font engine: each character half the font size wide, each line
        /// 1.33 times the font size high.
        /// </summary>
        public override double ActualWidth { get { return Text.Split('\n').Max(line => line.TrimEnd('\r').Length) * FontSize / 2; } }
        public override double ActualHeight { get { return Text.Split('\n').Length * FontSize * 1.33; } }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
        public override double ActualWidth { get { var bitmap = Source as BitmapSource; return bitmap == null ? base.ActualWidth : bitmap.PixelWidth; } }
        public override double ActualHeight { get { var bitmap = Source as BitmapSource; return bitmap == null ? base.ActualHeight : bitmap.PixelHeight; } }
    }

    /// <summary>
    /// There is no sound device: a played source ends at once, as a source of no length would, and
    /// each play is reported on standard error.
    /// </summary>
    public class MediaElement : FrameworkElement
    {
        private Stream _source;
        public MediaElement() { CurrentState = MediaElementState.Closed; Volume = 0.5; }
        public MediaElementState CurrentState { get; private set; }
        public double Volume { get; set; }

        public void SetSource(Stream stream)
        {
            _source = stream;
            CurrentState = MediaElementState.Stopped;
        }

        /// <summary>
        /// A paused source goes on; any other plays what is left of its stream, as a player reads
        /// it on from where it stands.
        /// </summary>
        public void Play()
        {
            if (_source == null) return;
            if (CurrentState == MediaElementState.Paused) Console.Error.WriteLine("MediaElement: resuming");
            else Console.Error.WriteLine("MediaElement: playing {0} bytes", _source.Length - _source.Position);
            _source.Position = _source.Length;
            CurrentState = MediaElementState.Playing;
            Dispatcher.BeginInvoke(() => { if (CurrentState == MediaElementState.Playing) CurrentState = MediaElementState.Stopped; });
        }

        public void Pause() { CurrentState = MediaElementState.Paused; }
        public void Stop() { CurrentState = MediaElementState.Stopped; }
    }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
    }

    public class Ellipse : Shape
    {
    }

    public class Rectangle : Shape
    {
    }

    public class Polygon : Shape
    {
        public Polygon() { Points = new PointCollection(); }
        public PointCollection Points { get; set; }
    }

    public class Path : Shape
    {
        public Geometry Data { get; set; }
    }
}
