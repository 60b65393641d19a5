// Stand-in for the Silverlight runtime (System.Windows): only the types and members the project's
// files call. It renders nothing; it keeps the element tree, and the host program (Host/) does the
// browser plug-in's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Threading;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Host")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("MelvoTraGames.Tests")]

namespace System.Windows
{
    public struct Point
    {
        public Point(double x, double y) : this() { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public enum HorizontalAlignment { Left, Center, Right, Stretch }

    public enum TextAlignment { Center, Left, Right, Justify }

    public class DependencyProperty
    {
        internal DependencyProperty(string name) { Name = name; }
        internal string Name { get; private set; }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        public Dispatcher Dispatcher { get { return Deployment.Current.Dispatcher; } }

        public void SetValue(DependencyProperty property, object value) { _values[property] = value; }

        public object GetValue(DependencyProperty property)
        {
            object value;
            return _values.TryGetValue(property, out value) ? value : 0.0;
        }
    }

    public class UIElement : DependencyObject
    {
        public Transform RenderTransform { get; set; }
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event MouseEventHandler MouseMove;

        internal void RaiseKey(Key key, bool down)
        {
            var handler = down ? KeyDown : KeyUp;
            if (handler != null) handler(this, new KeyEventArgs(key));
        }

        internal void RaiseMouse(string kind, Point point)
        {
            var args = new MouseButtonEventArgs(point);
            if (kind == "down" && MouseLeftButtonDown != null) MouseLeftButtonDown(this, args);
            if (kind == "up" && MouseLeftButtonUp != null) MouseLeftButtonUp(this, args);
            if (kind == "move" && MouseMove != null) MouseMove(this, args);
        }
    }

    public class FrameworkElement : UIElement
    {
        public FrameworkElement() { Width = double.NaN; Height = double.NaN; }
        public double Width { get; set; }
        public double Height { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }

        /// <summary>
        /// With no layout pass, the actual size is the size set, or the content's own size.
        /// </summary>
        public virtual double ActualWidth { get { return double.IsNaN(Width) ? 0 : Width; } }
        public virtual double ActualHeight { get { return double.IsNaN(Height) ? 0 : Height; } }
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception) { ExceptionObject = exception; }
        public bool Handled { get; set; }
        public Exception ExceptionObject { get; private set; }
    }

    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// What the Silverlight build generates from App.xaml; the apps' App.xaml hold no resources,
        /// so there is nothing to load.
        /// </summary>
        protected void InitializeComponent()
        {
        }

        /// <summary>
        /// Reads "{assembly};component/{path}" from the named assembly's resource of that path, or
        /// returns null when it has none.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string[] parts = uriResource.OriginalString.TrimStart('/').Split(new[] { ";component/" }, 2, StringSplitOptions.None);
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == parts[0]);
            Stream stream = assembly == null || parts.Length < 2 ? null : assembly.GetManifestResourceStream(parts[1]);
            return stream == null ? null : new StreamResourceInfo { Stream = stream };
        }

        internal void RaiseStartup() { if (Startup != null) Startup(this, new StartupEventArgs()); }

        internal void RaiseExit() { if (Exit != null) Exit(this, EventArgs.Empty); }

        /// <summary>
        /// Hands an exception to the app's handler; true when the handler marked it handled.
        /// </summary>
        internal bool RaiseUnhandledException(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(exception);
            if (UnhandledException != null) UnhandledException(this, args);
            return args.Handled;
        }
    }

    public class Deployment
    {
        private static readonly Deployment _current = new Deployment();
        private Deployment() { Dispatcher = new Dispatcher(); }
        public static Deployment Current { get { return _current; } }
        public Dispatcher Dispatcher { get; private set; }
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// The UI thread's queue. The host program runs it on its main thread.
    /// </summary>
    public class Dispatcher
    {
        private System.Collections.Concurrent.BlockingCollection<Action> _queue = new System.Collections.Concurrent.BlockingCollection<Action>();

        public void BeginInvoke(Action action) { _queue.Add(action); }

        /// <summary>
        /// Runs the queued actions on the calling thread until Shutdown; an exception goes to
        /// onException, and is thrown on when that returns false.
        /// </summary>
        internal void Run(Func<Exception, bool> onException)
        {
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception e) { if (!onException(e)) throw; }
            }
        }

        /// <summary>
        /// Ends Run; later actions wait for the next Run.
        /// </summary>
        internal void Shutdown()
        {
            var queue = _queue;
            _queue = new System.Collections.Concurrent.BlockingCollection<Action>();
            queue.CompleteAdding();
        }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public Stream Stream { get; set; }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get { return new HtmlWindow(); } }
    }

    public class HtmlWindow
    {
        /// <summary>
        /// There is no page: the script is written to standard error.
        /// </summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}
