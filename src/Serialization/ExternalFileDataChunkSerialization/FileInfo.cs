/*
 * Holds metadata about one file: version-resource names and comments, creation and last-write
 * times, and a subdirectory string. The path constructors read FileVersionInfo and File timestamps
 * from disk, while the parameterless one fills empty strings and default DateTime values. Equals
 * compares all six properties.
 */
using System.Diagnostics;
using System.IO;

namespace QualeRa.ImportExport.Serialization.ExternalFileDataChunkSerialization
{
    public class FileInfo
    {
        /// <summary>
        /// Strings start empty rather than null, and both times start at DateTime.MinValue.
        /// </summary>
        public FileInfo()
        {
            OriginalFileName = string.Empty;
            CurrentFileName = string.Empty;
            Comments = string.Empty;
            CreationTime = new System.DateTime();
            LastWriteTime = new System.DateTime();
            SubDirectory = string.Empty;
        }

        public FileInfo(string filePath)
        {
            // OriginalFilename and Comments come from the file's version resource, while FileName
            // is the path this info describes.
            var info = FileVersionInfo.GetVersionInfo(filePath);
            OriginalFileName = info.OriginalFilename;
            CurrentFileName = info.FileName;
            Comments = info.Comments;
            // File.GetCreationTime and File.GetLastWriteTime return local time, not UTC.
            CreationTime = File.GetCreationTime(filePath);
            LastWriteTime = File.GetLastWriteTime(filePath);
            SubDirectory = string.Empty;
        }

        /// <summary>
        /// Same as the one-argument constructor except that SubDirectory is taken from the
        /// argument.
        /// </summary>
        public FileInfo(string filePath, string subDirectory)
        {
            var info = FileVersionInfo.GetVersionInfo(filePath);
            OriginalFileName = info.OriginalFilename;
            CurrentFileName = info.FileName;
            Comments = info.Comments;
            CreationTime = File.GetCreationTime(filePath);
            LastWriteTime = File.GetLastWriteTime(filePath);
            SubDirectory = subDirectory;
        }

        public string OriginalFileName { get; set; }
        public string CurrentFileName { get; set; }

        public string Comments { get; set; }

        public System.DateTime CreationTime { get; set; }
        public System.DateTime LastWriteTime { get; set; }

        public string SubDirectory { get; set; }

        /// <summary>
        /// This overload applies only where the argument's static type is FileInfo; calls through
        /// object use the inherited Equals.
        /// </summary>
        public bool Equals(FileInfo rhs)
        {
            if (rhs == null)
                return false;

            // Strings compare with ==, so the match is ordinal and case-sensitive, and a null
            // Comments differs from an empty one. DateTime == compares ticks only, so a local and
            // a UTC value with equal ticks count as equal.
            return Comments == rhs.Comments &&
                CreationTime == rhs.CreationTime &&
                LastWriteTime == rhs.LastWriteTime &&
                CurrentFileName == rhs.CurrentFileName &&
                OriginalFileName == rhs.OriginalFileName &&
                SubDirectory == rhs.SubDirectory;
        }
    }
}
