/*
 * Describes a file format by name, description and dotted extensions, and matches a path's
 * extension against those extensions case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QualeRa.ImportExport;

/// <summary>
/// A file format whose extensions keep their dot, ".*" being the wildcard.
/// </summary>
public class FileFormat : IFileFormat
{
    public string Name { get; set; }
    public string Description { get; set; }
    public IList<string> Extensions { get; set; } = [];

    public string DefaultFilePath { get; set; }
    /// <summary>
    /// Null when Extensions is empty; otherwise the first entry, for example ".TXT" for { ".TXT",
    /// ".*" }.
    /// </summary>
    public string DefaultFileExtension => Extensions.FirstOrDefault();

    /// <summary>
    /// The ".*" entry matches any path only when allowWildcard is true; otherwise
    /// Path.GetExtension("a.csv") gives ".csv", which must equal an entry ignoring case.
    /// </summary>
    public bool HasMatchingExtension(string filePath, bool allowWildcard = false) =>
        Extensions.Any(extension => (allowWildcard && extension == ".*") ||
            extension.Equals(Path.GetExtension(filePath), StringComparison.OrdinalIgnoreCase));
}
