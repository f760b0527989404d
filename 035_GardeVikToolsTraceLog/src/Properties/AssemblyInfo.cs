using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("LordeNo.Tests")]
