/*
 * Generates a new game solution on disk from templates embedded in the assembly. The Main window
 * reads which of three project kinds to list, asks where to save a solution, derives a cleaned
 * project name and folder, and hands them to Project.CreateProject. CreateProject writes every
 * template through ProjectItem and keeps each project's generated GUID so the web host and the
 * solution can refer to the other projects. The checkbox flags only choose which entries are
 * spliced into the solution; the project files are written in every case.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Diagnostics;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;


namespace MelvoTraGF.Config
{
    public partial class Main : Window
    {
        
        public Main()
        {
            // InitializeComponent creates the XAML-defined controls, including the checkboxes read
            // in btnCreate_Click; those fields are null until it has run.
            InitializeComponent();
        }

        /// <summary>
        /// Process.Start with a URL hands it to the shell, which opens it in the default browser;
        /// the call returns without waiting for the page.
        /// </summary>
        void lnkZuneExtensions_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Process.Start("http://www.microsoft.com/downloads/details.aspx?FamilyID=48f7ba37-8ba7-4d16-8873-0b7f83ef77f9&displaylang=en");
        }

        void lnkGameStudio_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Process.Start("http://www.microsoft.com/downloads/details.aspx?familyid=80782277-D584-42D2-8024-893FCD9D3E82&displaylang=en");
        }

        void lnkSilverlightTools_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Process.Start("http://silverlight.net/getstarted");        
        }

        /// <summary>
        /// Closes the window without writing anything.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Validates the selection, asks for a save location, derives the project name and folder,
        /// then generates everything and closes; returning at either early check leaves the disk
        /// untouched.
        /// </summary>
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is bool?, so this rejects only when all three are exactly false; a box in
            // the indeterminate (null) state lets the click through, although CreateProject later
            // treats null as unchecked.
            if (chkWindowsMobile.IsChecked == false &&
                chkSilverlight.IsChecked == false &&
                chkZuneHD.IsChecked == false
                )
            {
                MessageBox.Show("You must select at least one project type.");
                return;
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = "MelvoTraGF.sln";
            saveFileDialog.AddExtension = true;
            // Filter text is "description|pattern"; only .sln files are offered.
            saveFileDialog.Filter = "Microsoft Visual Studio Solution Files | *.sln";
            // ShowDialog returns bool?; anything other than true, such as cancel, aborts.
            if (saveFileDialog.ShowDialog() != true)
                return;

            // SafeFileName is the file name without its folder; every character that is neither a
            // word character nor a dot is removed, so "My Game!.sln" becomes "MyGame.sln".
            string projectName = Regex.Replace(saveFileDialog.SafeFileName, @"[^\w\.]", "");
            // Removes every ".sln" occurrence, not only the trailing one: "MyGame.sln" gives
            // "MyGame", "a.sln.b.sln" gives "a.b".
            projectName = projectName.Replace(".sln", "");
            string projectDirectory = Path.GetDirectoryName(saveFileDialog.FileName);
            // The output goes into a new subfolder next to the chosen file, named after the
            // project with leading and trailing dots trimmed: choosing F\MyGame.sln yields
            // F\MyGame, and the generated MyGame.sln is written inside it rather than at the
            // chosen path.
            projectDirectory += string.Format(@"\{0}", projectName.TrimEnd('.').TrimStart('.'));

            if(!Directory.Exists(projectDirectory))
                Directory.CreateDirectory(projectDirectory);
            
            // Opens the new folder in the shell before any file is written, so the folder must
            // already exist at this point.
            Process.Start(projectDirectory);

            // The same trimmed name is passed so file names and namespace tokens match the folder
            // name; the raw bool? values are forwarded and tested with == true inside.
            Project.CreateProject(projectDirectory,
                projectName.TrimEnd('.').TrimStart('.'),
                chkWindowsMobile.IsChecked,
                chkSilverlight.IsChecked,
                chkZuneHD.IsChecked
                );

            // Reached only if CreateProject returns normally; an exception leaves the window open
            // and propagates out of the handler.
            Close();
        }

        void btnMelvoTraSite_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Process.Start("http://www.game-framework.example");
        }
    }

    /// <summary>
    /// Holds the solution-file fragments and the sequence that writes all templates. Each PROJECT_
    /// constant is one Project...EndProject entry and each SETTINGS_ constant a block of
    /// per-configuration lines; their $...$ tokens are filled only after they are spliced into the
    /// solution text.
    /// </summary>
    class Project
    {
        public const string PROJECT_WINMO = "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"$projectnamespace$\", \"$projectnamespace$.csproj\", \"{$wimoprojectid$}\"\r\nEndProject\r\n";
        public const string PROJECT_SILVERLIGHT = "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"$projectnamespace$.Silverlight\", \"$projectnamespace$.Silverlight.csproj\", \"{$slprojectid$}\"\r\nEndProject\r\n";
        public const string PROJECT_ZUNEHD = "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"$projectnamespace$.ZuneHD\", \"$projectnamespace$.ZuneHD.csproj\", \"{$zunehdprojectid$}\"\r\nEndProject\r\n";
        /// <summary>
        /// The web host entry points into the SilverlightHost subfolder, where CreateProject writes
        /// that csproj.
        /// </summary>
        public const string PROJECT_WEB = "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"$projectnamespace$.Web\", \"SilverlightHost\\$projectnamespace$.Web.csproj\", \"{$webhostprojectid$}\"\r\nEndProject\r\n";

        public const string SETTINGS_WEB = "\t\t{$webhostprojectid$}.Debug|Any CPU.ActiveCfg = Debug|Any CPU\r\n\t\t{$webhostprojectid$}.Debug|Any CPU.Build.0 = Debug|Any CPU\r\n\t\t{$webhostprojectid$}.Debug|Mixed Platforms.ActiveCfg = Debug|Any CPU\r\n\t\t{$webhostprojectid$}.Debug|Mixed Platforms.Build.0 = Debug|Any CPU\r\n\t\t{$webhostprojectid$}.Debug|Zune.ActiveCfg = Debug|Any CPU\r\n\t\t{$webhostprojectid$}.Release|Any CPU.ActiveCfg = Release|Any CPU\r\n\t\t{$webhostprojectid$}.Release|Mixed Platforms.ActiveCfg = Release|Any CPU\r\n\t\t{$webhostprojectid$}.Release|Zune.ActiveCfg = Release|Any CPU\r\n";
        public const string SETTINGS_UNKNOWN = "    {E8C8EFA7-8464-419B-8385-A967FF29D5A9}.Debug|Any CPU.ActiveCfg = Debug|Zune\r\n\t\t{E8C8EFA7-8464-419B-8385-A967FF29D5A9}.Debug|Mixed Platforms.ActiveCfg = Debug|Zune\r\n\t\t{E8C8EFA7-8464-419B-8385-A967FF29D5A9}.Debug|Zune.ActiveCfg = Debug|Zune\r\n\t\t{E8C8EFA7-8464-419B-8385-A967FF29D5A9}.Release|Any CPU.ActiveCfg = Release|Zune\r\n\t\t{E8C8EFA7-8464-419B-8385-A967FF29D5A9}.Release|Mixed Platforms.ActiveCfg = Release|Zune\r\n\t\t{E8C8EFA7-8464-419B-8385-A967FF29D5A9}.Release|Zune.ActiveCfg = Release|Zune\r\n";
        public const string SETTINGS_ZUNE = "    {$zunehdprojectid$}.Debug|Any CPU.ActiveCfg = Debug|Zune\r\n\t\t{$zunehdprojectid$}.Debug|Any CPU.Build.0 = Debug|Zune\r\n\t\t{$zunehdprojectid$}.Debug|Mixed Platforms.ActiveCfg = Debug|Zune\r\n\t\t{$zunehdprojectid$}.Debug|Mixed Platforms.Build.0 = Debug|Zune\r\n\t\t{$zunehdprojectid$}.Debug|Mixed Platforms.Deploy.0 = Debug|Zune\r\n\t\t{$zunehdprojectid$}.Debug|Zune.ActiveCfg = Debug|Zune\r\n\t\t{$zunehdprojectid$}.Release|Any CPU.ActiveCfg = Release|Zune\r\n\t\t{$zunehdprojectid$}.Release|Mixed Platforms.ActiveCfg = Release|Zune\r\n\t\t{$zunehdprojectid$}.Release|Zune.ActiveCfg = Release|Zune\r\n";
        public const string SETTINGS_SILVERLIGHT = "{$slprojectid$}.Debug|Any CPU.ActiveCfg = Debug|Any CPU\r\n\t\t{$slprojectid$}.Debug|Any CPU.Build.0 = Debug|Any CPU\r\n\t\t{$slprojectid$}.Debug|Mixed Platforms.ActiveCfg = Debug|Any CPU\r\n\t\t{$slprojectid$}.Debug|Mixed Platforms.Build.0 = Debug|Any CPU\r\n\t\t{$slprojectid$}.Debug|Zune.ActiveCfg = Debug|Any CPU\r\n\t\t{$slprojectid$}.Release|Any CPU.ActiveCfg = Release|Any CPU\r\n\t\t{$slprojectid$}.Release|Mixed Platforms.ActiveCfg = Release|Any CPU\r\n\t\t{$slprojectid$}.Release|Zune.ActiveCfg = Release|Any CPU\r\n";
        public const string SETTINGS_WINMO = "{$wimoprojectid$}.Debug|Any CPU.ActiveCfg = Debug|Any CPU\r\n\t\t{$wimoprojectid$}.Debug|Any CPU.Build.0 = Debug|Any CPU\r\n\t\t{$wimoprojectid$}.Debug|Mixed Platforms.ActiveCfg = Debug|Any CPU\r\n\t\t{$wimoprojectid$}.Debug|Mixed Platforms.Build.0 = Debug|Any CPU\r\n\t\t{$wimoprojectid$}.Debug|Mixed Platforms.Deploy.0 = Debug|Any CPU\r\n\t\t{$wimoprojectid$}.Debug|Zune.ActiveCfg = Debug|Any CPU\r\n\t\t{$wimoprojectid$}.Release|Any CPU.ActiveCfg = Release|Any CPU\r\n\t\t{$wimoprojectid$}.Release|Mixed Platforms.ActiveCfg = Release|Any CPU\r\n\t\t{$wimoprojectid$}.Release|Zune.ActiveCfg = Release|Any CPU\r\n";
        
        /// <summary>
        /// Writes every template for the Silverlight, ZuneHD, Windows Mobile and web host projects
        /// into directory, whatever the flags say. Each project's GUID is created when its csproj
        /// template is loaded and kept in a local for later files. Order matters: the Silverlight
        /// csproj must be loaded before the web host, which needs slProjectId, and all four csproj
        /// files before the solution.
        /// </summary>
        public static void CreateProject(string directory, string projectName, bool? windowsMobile, bool? silverlight, bool? zuneHd)
        {
            Guid zuneHdProjectId;
            Guid slProjectId;
            Guid webProjectId;
            // Holds the Windows Mobile project's GUID; it fills the $wimoprojectid$ token in the
            // solution.
            Guid melvotraProjectId;

            /// Create Silverlight project

            ProjectItem projectItem = new ProjectItem("GameOne.Silverlight.csproj", false, projectName);
            // Only the output file name changes, GameOne.Silverlight.csproj becomes
            // MyGame.Silverlight.csproj; content tokens were already filled by the constructor.
            projectItem.RenameFile("GameOne", projectName);            
            // The GUID is read before Write because the item is replaced right after.
            slProjectId = projectItem.ProjectId;
            projectItem.Write(directory);
                        
            projectItem = new ProjectItem("App.xaml", false, projectName); projectItem.Write(directory);
            projectItem = new ProjectItem("App.xaml.cs", false, projectName); projectItem.Write(directory);
            projectItem = new ProjectItem("Game.cs", false, projectName); projectItem.Write(directory);
            projectItem = new ProjectItem("Properties", "AppManifest.xml", false, projectName); projectItem.Write(directory);
            projectItem = new ProjectItem("Properties", "AssemblyInfo.cs", false, projectName); projectItem.Write(directory);

            /// Create Zune project

            projectItem = new ProjectItem("GameOne.ZuneHD.csproj", false, projectName);
            zuneHdProjectId = projectItem.ProjectId;
            projectItem.RenameFile("GameOne", projectName); projectItem.Write(directory);

            projectItem = new ProjectItem("Program.ZuneHD.cs", false, projectName); projectItem.Write(directory);
            // Loaded as binary: copied byte for byte with no token replacement, and its ProjectId
            // stays Guid.Empty.
            projectItem = new ProjectItem("GameThumbnail.png", true, projectName); projectItem.Write(directory);

            projectItem = new ProjectItem("Content", "Content.contentproj", false, projectName); projectItem.Write(directory);
            projectItem = new ProjectItem("Content", "Default.spritefont", false, projectName); projectItem.Write(directory);

            /// Create windows mobile project

            projectItem = new ProjectItem("GameOne.csproj", false, projectName);
            melvotraProjectId = projectItem.ProjectId;
            projectItem.RenameFile("GameOne", projectName); projectItem.Write(directory);
            
            projectItem = new ProjectItem("Program.cs", false, projectName); projectItem.Write(directory);
            projectItem = new ProjectItem("Properties", "Resources.Designer.cs", false, projectName); projectItem.Write(directory);
            // Loaded as binary, so the content is copied unchanged; the rename drops the ".File"
            // suffix from the output name.
            projectItem = new ProjectItem("Properties", "Resources.resx.File", true, projectName); projectItem.RenameFile("Resources.resx.File", "Resources.resx"); projectItem.Write(directory);

            /// Create Silverlight host

            projectItem = new ProjectItem("SilverlightHost", "GameOne.Web.csproj", false, projectName); 
            projectItem.RenameFile("GameOne", projectName);
            // Fills the host's reference to the Silverlight project with the GUID captured above.
            projectItem.SetProjectReferenceId(ProjectItem.SL_PROJECT_ID, slProjectId.ToString());
            webProjectId = projectItem.ProjectId;
            projectItem.Write(directory);

            projectItem = new ProjectItem("SilverlightHost", @"GameOneTestPage.html", false, projectName);
            projectItem.Write(directory);

            projectItem = new ProjectItem("SilverlightHost", @"Silverlight.js", false, projectName);
            projectItem.Write(directory);

            projectItem = new ProjectItem("SilverlightHost", @"Web.config", false, projectName);
            projectItem.Write(directory);

            // A nested subfolder: Write joins it with a backslash and creates
            // SilverlightHost\Properties if absent.
            projectItem = new ProjectItem("SilverlightHost\\Properties", @"AssemblyInfo.cs", false, projectName);
            projectItem.Write(directory);

            // Create solution file

            projectItem = new ProjectItem("GameOne.sln", false, projectName);

            // projectSettings collects Project entries for $projects$, setupSettings configuration
            // lines for $buildsettings$.
            StringBuilder projectSettings = new StringBuilder();
            StringBuilder setupSettings = new StringBuilder();
             
            // Only exactly true includes a block; null and false both skip it. If none is true,
            // possible only with indeterminate boxes, both tokens become empty.
            if (windowsMobile == true)
            {
                projectSettings.Append(PROJECT_WINMO);
                setupSettings.Append(SETTINGS_WINMO);
            }

            if (zuneHd == true)
            {
                projectSettings.Append(PROJECT_ZUNEHD);
                setupSettings.Append(SETTINGS_ZUNE);
            }

            // Silverlight also brings its web host: two entries and two settings blocks.
            if (silverlight == true)
            {
                projectSettings.Append(PROJECT_SILVERLIGHT);
                projectSettings.Append(PROJECT_WEB);
                setupSettings.Append(SETTINGS_WEB);
                setupSettings.Append(SETTINGS_SILVERLIGHT);
            }

            // The inserted entries carry their own namespace tokens, which ReplaceTags fills too,
            // e.g. "MyGame.ZuneHD.csproj".
            projectItem.ReplaceTags("$projects$", projectSettings.ToString());
            projectItem.ReplaceTags("$buildsettings$", setupSettings.ToString());

            projectItem.RenameFile("GameOne", projectName);
            // These run after ReplaceTags because the GUID tokens arrive inside the spliced
            // fragments; replacing earlier would miss them. A token whose project was not included
            // has nothing to replace.
            projectItem.SetProjectReferenceId(ProjectItem.ZUNE_PROJECT_ID, zuneHdProjectId.ToString());
            projectItem.SetProjectReferenceId(ProjectItem.SL_PROJECT_ID, slProjectId.ToString());
            projectItem.SetProjectReferenceId(ProjectItem.MELVOTRA_PROJECT_ID, melvotraProjectId.ToString());
            projectItem.SetProjectReferenceId(ProjectItem.WEB_PROJECT_ID, webProjectId.ToString());
            projectItem.Write(directory);
        }
    }
}
