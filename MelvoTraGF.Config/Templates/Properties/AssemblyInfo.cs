using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("$projectnamespace$")]
[assembly: AssemblyProduct("$projectnamespace$")]
[assembly: ComVisible(false)]
[assembly: Guid("$newprojectid$")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
