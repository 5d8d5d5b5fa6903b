// The tests reach the updater's internal classes (VersionManager).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Backend.Tests")]
