using System.Runtime.CompilerServices;

// The application (089) sets the activation state in GlobalData (ProductAblities,
// ProductLimitations, CurrentSerial), whose setters are internal.
[assembly: InternalsVisibleTo("Minolin.Time.Silverlight")]
