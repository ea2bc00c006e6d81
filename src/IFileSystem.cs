/*
 * Wraps file and directory operations behind an interface, so callers can create, read, write,
 * copy, move, delete and query paths without calling System.IO statics directly.
 */
using System.Collections.Generic;
using System.IO;

namespace QualeRa.ImportExport
{
    public interface IFileSystem
    {
        string GetTempFileName();
        string GetTempPath();

        Stream OpenFileStream(string filePath, FileMode fileMode, FileAccess fileAccess, FileShare fileShare);

        TextWriter WriteTextFile(string filePath, bool append);

        /// <summary>
        /// The returned handle exposes a TempFilePath and a Commit step, and must be disposed.
        /// </summary>
        ISafeFileOverwrite CreateSafeOverwriteFile(string filePath);

        void CopyFile(string source, string destination, bool overwrite);

        void MoveFile(string source, string destination);

        void DeleteFile(string path);

        void MoveDirectory(string source, string destination);

        void DeleteDirectory(string path, bool recursive);

        void CreateDirectory(string path);

        IList<string> GetDirectoryFiles(string path, string searchPattern, SearchOption searchOption);

        bool FileExists(string path);
        bool DirectoryExists(string path);

        System.DateTime GetLastWriteTimeUtc(string path);
        
        System.DateTime GetCreationTimeUtc(string path);

        long GetFileLength(string path);

        /// <summary>
        /// Both path helpers take the base path first and the target second.
        /// </summary>
        string GetRelativePath(string fromPath, string toPath);

        string GetAbsolutePath(string fromPath, string toPath);
    }
}
