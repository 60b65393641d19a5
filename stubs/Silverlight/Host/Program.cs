// Host program for the Silverlight stand-in, doing the browser plug-in's part and no more: it
// creates a game assembly's App, raises Startup, runs the dispatcher on its main thread and reads
// commands from standard input, one a line:
//   key NAME | down NAME | up NAME   a key (System.Windows.Input.Key name) pressed on the root visual
//   tap X Y | press X Y | move X Y | release X Y   the mouse on the root visual
//   wait N   N frames (33 ms each)
//   dump     prints the root canvas and its children
//   quit
// It exits on quit, at the end of input, or when the game shows "Game Over".
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SilverlightHost
{
    public static class Program
    {
        const int INT_FRAME_MS = 33;

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono Host.exe <game assembly>");
                return 2;
            }
            Application app = Start(args[0]);
            var dispatcher = Deployment.Current.Dispatcher;
            new Thread(() => { ReadCommands(Console.In, Console.Out, app); dispatcher.BeginInvoke(dispatcher.Shutdown); }) { IsBackground = true }.Start();
            new Thread(() => { while (!IsGameOver(app)) Thread.Sleep(100); Console.Out.WriteLine("Game Over"); dispatcher.BeginInvoke(dispatcher.Shutdown); }) { IsBackground = true }.Start();
            dispatcher.Run(app.RaiseUnhandledException);
            app.RaiseExit();
            // The plug-in unloads the application, game thread and all.
            Environment.Exit(0);
            return 0;
        }

        /// <summary>
        /// Loads the game assembly (a path, or a name beside this program), creates its App and
        /// raises Startup on this thread, the UI thread.
        /// </summary>
        public static Application Start(string game)
        {
            string path = File.Exists(game) ? game : System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, game + ".dll");
            Type appType = Assembly.LoadFrom(path).GetTypes().First(t => typeof(Application).IsAssignableFrom(t));
            var app = (Application)Activator.CreateInstance(appType);
            app.RaiseStartup();
            return app;
        }

        public static void ReadCommands(TextReader input, TextWriter output, Application app)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                UIElement root = app.RootVisual;
                switch (words[0])
                {
                    case "key":
                        Invoke(() => root.RaiseKey(GetKey(words[1]), true));
                        Wait(3);
                        Invoke(() => root.RaiseKey(GetKey(words[1]), false));
                        break;
                    case "down":
                    case "up":
                        Invoke(() => root.RaiseKey(GetKey(words[1]), words[0] == "down"));
                        break;
                    case "tap":
                        Invoke(() => root.RaiseMouse("down", GetPoint(words)));
                        Wait(3);
                        Invoke(() => root.RaiseMouse("up", GetPoint(words)));
                        break;
                    case "press":
                    case "move":
                    case "release":
                        Invoke(() => root.RaiseMouse(words[0] == "press" ? "down" : words[0] == "release" ? "up" : "move", GetPoint(words)));
                        break;
                    case "wait":
                        Wait(int.Parse(words[1]));
                        break;
                    case "dump":
                        Invoke(() => Dump(root, output));
                        break;
                    case "quit":
                        return;
                    default:
                        Console.Error.WriteLine("unknown command: " + line);
                        break;
                }
                output.Flush();
            }
        }

        /// <summary>
        /// The engine's last frame leaves one TextBlock, "Game Over", on the root canvas.
        /// </summary>
        public static bool IsGameOver(Application app)
        {
            var root = app.RootVisual as Panel;
            if (root == null) return false;
            bool over = false;
            Invoke(() => over = root.Children.Count == 1 && root.Children.OfType<TextBlock>().Any(t => t.Text == "Game Over"));
            return over;
        }

        static void Invoke(Action action)
        {
            var done = new ManualResetEventSlim();
            Deployment.Current.Dispatcher.BeginInvoke(() => { try { action(); } finally { done.Set(); } });
            done.Wait();
        }

        static void Wait(int frames)
        {
            Thread.Sleep(frames * INT_FRAME_MS);
        }

        static Key GetKey(string name)
        {
            return (Key)Enum.Parse(typeof(Key), name, true);
        }

        static Point GetPoint(string[] words)
        {
            return new Point(double.Parse(words[1]), double.Parse(words[2]));
        }

        static void Dump(UIElement root, TextWriter output)
        {
            var canvas = root as Panel;
            output.WriteLine("{0} {1}", Describe(root), canvas == null ? string.Empty : "background=" + Brush(canvas.Background));
            if (canvas == null) return;
            DumpChildren(canvas, output, "  ");
            output.WriteLine("end");
        }

        static void DumpChildren(Panel panel, TextWriter output, string indent)
        {
            foreach (UIElement child in panel.Children)
            {
                output.WriteLine(indent + Describe(child));
                if (child is Panel) DumpChildren((Panel)child, output, indent + "  ");
            }
        }

        static string Describe(UIElement element)
        {
            var framework = element as FrameworkElement;
            string text = string.Format("{0} left={1:0.#} top={2:0.#}", element.GetType().Name, element.GetValue(Canvas.LeftProperty), element.GetValue(Canvas.TopProperty));
            if (framework != null) text += string.Format(" size={0:0.#}x{1:0.#}", framework.ActualWidth, framework.ActualHeight);
            var group = element.RenderTransform as TransformGroup;
            var scale = group == null ? null : group.Children.OfType<ScaleTransform>().FirstOrDefault();
            if (scale != null && (scale.ScaleX != 1 || scale.ScaleY != 1)) text += string.Format(" scale={0:0.##},{1:0.##}", scale.ScaleX, scale.ScaleY);
            var textBlock = element as TextBlock;
            if (textBlock != null) text += string.Format(" text=\"{0}\" foreground={1}", textBlock.Text.Replace("\r", "").Replace("\n", "\\n"), Brush(textBlock.Foreground));
            var shape = element as Shape;
            if (shape != null) text += string.Format(" fill={0} stroke={1} thickness={2}", Brush(shape.Fill), Brush(shape.Stroke), shape.StrokeThickness);
            var polygon = element as Polygon;
            if (polygon != null) text += " points=" + string.Join(" ", polygon.Points.Select(p => string.Format("{0:0.#},{1:0.#}", p.X, p.Y)));
            var path = element as System.Windows.Shapes.Path;
            var line = path == null ? null : path.Data as LineGeometry;
            if (line != null) text += string.Format(" line={0:0.#},{1:0.#}-{2:0.#},{3:0.#}", line.StartPoint.X, line.StartPoint.Y, line.EndPoint.X, line.EndPoint.Y);
            return text;
        }

        static string Brush(Brush brush)
        {
            var solid = brush as SolidColorBrush;
            return solid == null ? "none" : solid.Color.ToString();
        }
    }
}
