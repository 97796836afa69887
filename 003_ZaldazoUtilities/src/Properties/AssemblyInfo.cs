using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("CalroTixxTend.Tests")]
