// The logger is the service's (001_LorvoRio).
global using TextFile = LorvoRio.TextFile;
using System.Reflection;
using System.Runtime.CompilerServices;

// Application.ProductName names the data folder, which the service shares.
[assembly: AssemblyTitle("LorlaNo")]
[assembly: AssemblyProduct("Management and Monitoring")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Tests")]
