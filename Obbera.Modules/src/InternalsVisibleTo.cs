[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Obbera.Tests")]
