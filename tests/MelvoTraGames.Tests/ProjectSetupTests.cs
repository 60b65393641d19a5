/*
 * Tests the project generator and the WPF configuration app in the MelvoTraGF.Config assembly,
 * both reached only through reflection. The first test runs CreateProject into a new temp
 * directory and parses the solution's project entries. It then checks each project file's GUID and
 * the web host's reference to the Silverlight project, and confirms that no $name$ template token
 * is left in any written file. The second checks that the page named by App.xaml's StartupUri is
 * among the assembly's compiled BAML resources.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using Xunit;

namespace MelvoTraGames.Tests
{
    public class ProjectSetupTests
    {
        [Fact]
        public void CreateWritesASolutionOfTheChosenProjectsWithTheirNamesAndIds()
        {
            // Project builds its paths with backslashes: the tests run with MONO_IOMAP=all, as the
            // README says.
            string directory = Path.Combine(Path.GetTempPath(), "MelvoTraGF" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            // Loaded by assembly-qualified name, so the test has no compile-time reference to the
            // Project type.
            var project = Type.GetType("MelvoTraGF.Config.Project, MelvoTraGF.Config");

            // Static method, so the target is null. With these three flags the test expects
            // exactly the projects Pong, Pong.Silverlight and Pong.Web, in that order.
            project.GetMethod("CreateProject").Invoke(null, new object[] { directory, "Pong", (bool?)true, (bool?)true, (bool?)false });

            string solution = File.ReadAllText(Path.Combine(directory, "Pong.sln"));
            // Each Project(...) line gives three groups: the project name, its relative path and
            // its GUID without braces.
            var entries = Regex.Matches(solution, "Project\\(\"\\{[^}]+\\}\"\\) = \"([^\"]+)\", \"([^\"]+)\", \"\\{([^}]+)\\}\"").Cast<Match>().ToList();
            Assert.Equal(new[] { "Pong", "Pong.Silverlight", "Pong.Web" }, entries.Select(e => e.Groups[1].Value));
            foreach (var entry in entries)
            {
                // Solution paths use backslashes and are turned into forward slashes before
                // reading.
                string projectFile = File.ReadAllText(Path.Combine(directory, entry.Groups[2].Value.Replace('\\', '/')));
                // A project's GUID must match its own ProjectGuid and also appear in a Debug build
                // line of the solution.
                Assert.Contains("<ProjectGuid>{" + entry.Groups[3].Value + "}</ProjectGuid>", projectFile);
                Assert.Contains(entry.Groups[3].Value + "}.Debug|Any CPU.Build.0", solution);
            }
            // Index 1 is Pong.Silverlight, by the order asserted above.
            string silverlightId = entries[1].Groups[3].Value;
            Assert.Contains("<Project>{" + silverlightId + "}</Project>", File.ReadAllText(Path.Combine(directory, "SilverlightHost/Pong.Web.csproj")));
            Assert.Contains("namespace Pong", File.ReadAllText(Path.Combine(directory, "Game.cs")));
            Assert.True(File.Exists(Path.Combine(directory, "Properties/Resources.resx")));
            // Any surviving $token$ means a template placeholder was not replaced in that file.
            Assert.DoesNotContain(Directory.GetFiles(directory, "*", SearchOption.AllDirectories),
                f => Regex.IsMatch(File.ReadAllText(f), @"\$(projectnamespace|newprojectid|slprojectid|wimoprojectid|zunehdprojectid|webhostprojectid|projects|buildsettings)\$"));
            Directory.Delete(directory, true);
        }

        [Fact]
        public void ThePageAppXamlStartsIsCompiledWhereItsStartupUriLooks()
        {
            // WPF resolves App.xaml's relative StartupUri from the application's root in its g.resources.
            string app = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ProjectSetupTests).Assembly.Location), "../../../../../MelvoTraGF.Config/App.xaml"));
            // For example, a StartupUri of Views/Main.xaml becomes views/main.baml, matching the
            // lower-case keys in g.resources.
            string page = Path.ChangeExtension(Regex.Match(app, "StartupUri=\"([^\"]+)\"").Groups[1].Value, ".baml").ToLowerInvariant();
            var exe = Assembly.Load("MelvoTraGF.Config");
            using (var reader = new ResourceReader(exe.GetManifestResourceStream("MelvoTraGF.Config.g.resources")))
                Assert.Contains(page, reader.Cast<System.Collections.DictionaryEntry>().Select(e => (string)e.Key));
        }
    }
}
