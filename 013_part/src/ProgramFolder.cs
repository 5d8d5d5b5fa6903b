using System;

/// <summary>
/// Where the text tools find their data: <see cref="Path"/> is the folder the thesaurus files lie under
/// (TextSpinner2.LoadThesaurus reads pk3_9\datafiles below it): the program's folder.
/// </summary>
internal static class ProgramFolder
{
    internal static readonly string Path = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
}
