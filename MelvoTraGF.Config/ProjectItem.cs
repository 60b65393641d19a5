/*
 * Loads one template embedded in the assembly, rewrites its tokens and name, and writes it under a
 * target folder. Text templates are read fully in the constructor, which at once substitutes the
 * project name and a fresh GUID for the new-project token; later calls replace further tokens in
 * that string. Binary templates keep the resource stream open and are copied byte for byte by
 * Write, with no substitution. Write closes the stream, so it is the last call on an item.
 */
using System;
using System.Reflection;
using System.IO;
using System.Diagnostics;

namespace MelvoTraGF.Config
{
    class ProjectItem
    {
        private const string NEW_PROJECT_ID_TOKEN = "$newprojectid$";
        private const string PROJECT_NAMESPACE = "$projectnamespace$";

        public const string MELVOTRA_PROJECT_ID = "$wimoprojectid$";
        public const string WEB_PROJECT_ID = "$webhostprojectid$";
        public const string SL_PROJECT_ID = "$slprojectid$";
        public const string ZUNE_PROJECT_ID = "$zunehdprojectid$";


        private const string STR_MelvoTraGFConfigTemplates = "MelvoTraGF.Config.Templates.";

        private Stream _stream;
        private string _name;
        private bool _isBinary;
        private string _fileContents;
        private string _subDirectory;
        private string _projectName;
        /// <summary>
        /// Guid.Empty for binary items, since SetProjectId runs only for text.
        /// </summary>
        private Guid _projectId;
        public Guid ProjectId
        {
            get { return _projectId; }
            set { _projectId = value; }
        }

        public ProjectItem(string name, bool binaryFile, string projectName)
            : this(string.Empty, name, binaryFile, projectName)
        {            
        }

        public ProjectItem(string subDirectory, string name, bool binaryFile, string projectName)
        {
            _subDirectory = subDirectory;
            _isBinary = binaryFile;
            _projectName = projectName;

            // Resource names use dots for folders, so "SilverlightHost\\Properties" and
            // "AssemblyInfo.cs" become
            // "MelvoTraGF.Config.Templates.SilverlightHost.Properties.AssemblyInfo.cs".
            string resourceName = (subDirectory == string.Empty) ?
                STR_MelvoTraGFConfigTemplates + name :
                string.Format("{0}{1}.{2}", STR_MelvoTraGFConfigTemplates, _subDirectory.Replace('\\', '.'), name);

            Debug.WriteLine(resourceName);
            _name = name;
            // GetManifestResourceStream returns null when no resource has that name; a text item
            // then fails at the StreamReader, a binary one at Write.
            _stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);

            if (!binaryFile)
            {
                using (StreamReader reader = new StreamReader(_stream))
                {
                    _fileContents = reader.ReadToEnd();
                }

                // Each replacement covers every occurrence of its token in the whole text.
                SetProjectName(projectName);

                // A new GUID on every construction, so loading the same template twice gives
                // different IDs.
                ProjectId = SetProjectId();
            }
        }

        public void ReplaceTags(string tag, string value)
        {
            _fileContents = _fileContents.Replace(tag, value);
            // Reapplied so namespace tokens brought in by value are filled too; without it spliced
            // solution entries would keep $projectnamespace$.
            SetProjectName(_projectName);
        }

        public void RenameFile(string oldName, string newName)
        {
            // Replaces every occurrence in the output file name; the content is unaffected.
            _name = _name.Replace(oldName, newName);
        }

        private void SetProjectName(string projectName)
        {
            _fileContents = _fileContents.Replace(PROJECT_NAMESPACE, projectName);            
        }

        private Guid SetProjectId() 
        {
            Guid projectGuid = Guid.NewGuid();
            _fileContents = _fileContents.Replace(NEW_PROJECT_ID_TOKEN, projectGuid.ToString());
            return projectGuid;
        }
  
        public void SetProjectReferenceId(string token, string projectId)
        {
            _fileContents = _fileContents.Replace(token, projectId);
        }

        public void Write(string directory)
        {
            string projectDirectory = directory;
            if (_subDirectory != string.Empty)
                projectDirectory = string.Format(@"{0}\{1}", directory, _subDirectory);

            if (!Directory.Exists(projectDirectory))
                Directory.CreateDirectory(projectDirectory);

            if (!_isBinary)
            {
                File.WriteAllText(
                    projectDirectory + @"\" + _name, _fileContents
                   );
            }
            else
            {
                // The buffer is sized to the whole resource, read from the stream's current
                // position.
                byte[] bytes = new byte[_stream.Length];
                _stream.Read(bytes, 0, (int)_stream.Length);
                File.WriteAllBytes(
                    projectDirectory + @"\" + _name, bytes
                   );
            }

            // For text items the StreamReader has already disposed the stream, and closing it
            // again does nothing.
            _stream.Close();
        }
    }
}
