using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("WPFPriviRel")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("WPFPriviRel.Tests")]
