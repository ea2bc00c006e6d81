/*
 * Describes a file format by name, description, extension list and defaults, plus a test of
 * whether a path's extension matches.
 */
using System.Collections.Generic;

namespace QualeRa.ImportExport
{
    public interface IFileFormat
    {
        string Name { get; }
        string Description { get; }
        IList<string> Extensions { get; }

        string DefaultFilePath { get; }
        string DefaultFileExtension { get; }

        /// <summary>
        /// Callers that omit allowWildcard pass false.
        /// </summary>
        bool HasMatchingExtension(string filePath, bool allowWildcard = false);
    }
}
