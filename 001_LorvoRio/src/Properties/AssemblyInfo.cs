using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("LorvoRio")]
[assembly: AssemblyProduct("Management and Monitoring")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Tests")]
