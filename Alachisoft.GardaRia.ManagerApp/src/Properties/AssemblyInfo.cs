using System.Runtime.CompilerServices;

// The tests create the main window and drive it.
[assembly: InternalsVisibleTo("Tests")]
