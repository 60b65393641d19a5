/*
 * Runs each sample game as a separate Host.exe process under mono, feeds it text commands and
 * checks what it prints. Host writes the commands to standard input one per line, closes it, reads
 * all standard output, waits for exit, and returns standard output followed by standard error.
 * Commands include wait, dump, tap, press, move, release, key and quit. ImageTops splits the
 * output at each "end" and collects, per dump, the top coordinate of every Image line. Tests
 * compare those values, drawn colours and text, and the final "Game Over".
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace MelvoTraGames.Tests
{
    /// <summary>
    /// Each game runs in the stand-in's host program, as its README line starts it, driven by the
    /// host's commands; the results are read from the host's dump.
    /// </summary>
    public class SilverlightGameTests
    {
        static string Host(string game, params string[] commands)
        {
            // The game name is Host.exe's only argument, and the process runs from the test
            // assembly's folder.
            var start = new ProcessStartInfo("mono", "Host.exe " + game)
            {
                WorkingDirectory = Path.GetDirectoryName(typeof(SilverlightGameTests).Assembly.Location),
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            using (var process = Process.Start(start))
            {
                // Standard error is drained in the background while standard output is read, so a
                // full error pipe cannot stall the child.
                var error = process.StandardError.ReadToEndAsync();
                foreach (var command in commands) process.StandardInput.WriteLine(command);
                // Closing input tells the host there are no more commands.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                // The test fails if the host has not exited within 30 seconds.
                Assert.True(process.WaitForExit(30000));
                return output + error.Result;
            }
        }

        /// <summary>
        /// The tops of the images in each dump, in order.
        /// </summary>
        static double[][] ImageTops(string output)
        {
            // For example, output holding one Image line with top=2, then "end", then one with
            // top=4 and "end" gives [[2], [4]]. Dumps without images are dropped, so index i is
            // the i-th dump that showed any.
            return output.Split(new[] { "end" }, System.StringSplitOptions.None)
                .Select(dump => Regex.Matches(dump, @"Image left=\S+ top=(\S+)").Cast<Match>().Select(m => double.Parse(m.Groups[1].Value)).ToArray())
                .Where(tops => tops.Length > 0).ToArray();
        }

        [Fact]
        public void ImagesShowsTheImageAtTheTopCentreAndExitsOnTheRightSoftButton()
        {
            // Taps are in screen pixels on a 480x640 surface, so (400, 620) is near the bottom
            // right, where the right soft button lies.
            string output = Host("Images", "wait 5", "dump", "tap 400 620", "wait 10");
            Assert.Contains("background=#FF6495ED", output);
            Assert.Contains("Image left=40 top=200 size=200x50", output);
            Assert.EndsWith("Game Over", output.Trim());
        }

        [Fact]
        public void AudioPlaysBlipOnTheLeftSoftButton()
        {
            string output = Host("Audio", "wait 5", "dump", "tap 100 620", "wait 5", "key F2", "wait 10");
            Assert.Contains("text=\"Hello MelvoTra\"", output);
            Assert.Contains("MediaElement: playing", output);
            Assert.Contains("Game Over", output);
        }

        [Fact]
        public void GravityPullsTheBallDownAndRightResetsIt()
        {
            var tops = ImageTops(Host("Gravity", "wait 5", "dump", "wait 30", "dump", "key Right", "dump"));
            // After 30 more waits the ball's top is expected to be over 10 pixels lower, and Right
            // to bring it back up.
            Assert.True(tops[1][0] > tops[0][0] + 10);
            Assert.True(tops[2][0] < tops[1][0]);
        }

        [Fact]
        public void CollisionsBallsFallAndRestartThrowsThemAgain()
        {
            var tops = ImageTops(Host("Collisions", "wait 5", "dump", "wait 40", "dump", "key F1", "dump"));
            // Four balls are shown. After 40 waits every ball is below where the lowest was
            // before, and F1 puts them all back above the highest one.
            Assert.Equal(4, tops[0].Length);
            Assert.True(tops[1].Min() > tops[0].Max());
            Assert.True(tops[2].Max() < tops[1].Min());
        }

        [Fact]
        public void TouchShowsAnImageWhereTouchedMovesItAndHidesItOnRelease()
        {
            // The second press stands for one whose release was missed.
            string output = Host("Touch", "wait 3", "press 100 100", "wait 3", "press 100 100", "wait 3", "dump", "move 200 300", "wait 3", "dump", "release 200 300", "wait 3", "dump", "key Q", "wait 5");
            string[] dumps = output.Split(new[] { "end" }, System.StringSplitOptions.None);
            // Each image's top-left is expected 40 up and 40 left of the touch point: (100, 100)
            // gives (60, 60), and (200, 300) gives (160, 260).
            Assert.Contains("Image left=60 top=60", dumps[0]);
            Assert.Contains("Image left=160 top=260", dumps[1]);
            // After the release the last dump is expected to hold no image, and nothing in the run
            // to report an unhandled error.
            Assert.DoesNotContain("Image", dumps[2]);
            Assert.DoesNotContain("Unhandled Error", output);
            Assert.EndsWith("Game Over", output.Trim());
        }

        [Fact]
        public void ShapesPlacesEachShapeAsItsCodeSays()
        {
            string output = Host("Shapes", "wait 5", "dump", "quit");
            // Exact strings as the host prints them, including scale, colours in ARGB hex and the
            // line's endpoints.
            Assert.Contains("TextBlock left=152 top=10 size=88x14.6 scale=2,2 text=\"Hello MelvoTraGF\"", output);
            Assert.Contains("Rectangle left=120 top=180 size=240x40 fill=#FFFF0000 stroke=#FFFFFF00 thickness=1", output);
            Assert.Contains("Path left=0 top=0 size=0x0 fill=none stroke=#FFFFFF00 thickness=6 line=0,0-40,40", output);
            Assert.Contains("Ellipse left=40 top=500 size=400x60", output);
            Assert.Contains("Polygon left=140 top=280", output);
        }

        [Fact]
        public void StorageKeepsTheChangedLabelAcrossARestart()
        {
            // The first run changes the label through the menu. The second is a new process, so
            // finding the same label there shows it was stored and read back.
            string first = Host("Storage", "wait 3", "key F1", "wait 3", "key Down", "wait 3", "key Enter", "wait 3", "dump", "quit");
            string label = Regex.Match(first, "text=\"(Change Me: [^\"]*)\"").Groups[1].Value;
            Assert.NotEqual(string.Empty, label);

            string second = Host("Storage", "wait 3", "key F1", "wait 3", "dump", "key Enter", "wait 5", "dump", "quit");
            Assert.Contains("text=\"" + label + "\"", second);
            Assert.Contains("text=\"Menu Number Two\"", second);
        }
    }
}
