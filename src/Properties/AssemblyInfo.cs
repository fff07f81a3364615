using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("TorsaRo")]
[assembly: AssemblyProduct("TorsaRo")]
[assembly: ComVisible(false)]
// The revision stays non-zero: Program.CheckDate skips the trial check for a revision of 0.
[assembly: AssemblyVersion("1.3.0.1")]
[assembly: AssemblyFileVersion("1.3.0.1")]
