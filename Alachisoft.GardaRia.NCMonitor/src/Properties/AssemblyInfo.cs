using System.Runtime.CompilerServices;

// The GUI tests create the monitor's internal forms.
[assembly: InternalsVisibleTo("Tests")]
