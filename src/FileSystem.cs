/*
 * Implements the file system abstraction by forwarding each call directly to System.IO's Path,
 * File, Directory, FileStream and StreamWriter, adding no state or checks of its own. Safe
 * overwrites are handed to SafeFileOverwrite, which writes to a file beside the target and moves
 * it over the target on Commit.
 */
using System.Collections.Generic;
using System.IO;

namespace QualeRa.ImportExport;

/// <summary>
/// The local disk through System.IO.
/// </summary>
public class FileSystem : IFileSystem
{
    /// <summary>
    /// Path.GetTempFileName creates an empty file on disk, not just a name.
    /// </summary>
    public string GetTempFileName() => Path.GetTempFileName();
    public string GetTempPath() => Path.GetTempPath();

    public Stream OpenFileStream(string filePath, FileMode fileMode, FileAccess fileAccess, FileShare fileShare) =>
        new FileStream(filePath, fileMode, fileAccess, fileShare);

    /// <summary>
    /// With append false the file is created or truncated; the caller owns the returned writer and
    /// must dispose it.
    /// </summary>
    public TextWriter WriteTextFile(string filePath, bool append) => new StreamWriter(filePath, append);

    public ISafeFileOverwrite CreateSafeOverwriteFile(string filePath) => new SafeFileOverwrite(filePath);

    public void CopyFile(string source, string destination, bool overwrite) =>
        File.Copy(source, destination, overwrite);
    public void MoveFile(string source, string destination) => File.Move(source, destination);
    public void DeleteFile(string path) => File.Delete(path);
    public void MoveDirectory(string source, string destination) => Directory.Move(source, destination);
    public void DeleteDirectory(string path, bool recursive) => Directory.Delete(path, recursive);
    public void CreateDirectory(string path) => Directory.CreateDirectory(path);

    /// <summary>
    /// Returns the string array from Directory.GetFiles, exposed as an IList.
    /// </summary>
    public IList<string> GetDirectoryFiles(string path, string searchPattern, SearchOption searchOption) =>
        Directory.GetFiles(path, searchPattern, searchOption);

    public bool FileExists(string path) => File.Exists(path);
    public bool DirectoryExists(string path) => Directory.Exists(path);

    public System.DateTime GetLastWriteTimeUtc(string path) => File.GetLastWriteTimeUtc(path);
    public System.DateTime GetCreationTimeUtc(string path) => File.GetCreationTimeUtc(path);
    /// <summary>
    /// FileInfo.Length throws FileNotFoundException for a missing file rather than returning 0.
    /// </summary>
    public long GetFileLength(string path) => new FileInfo(path).Length;

    public string GetRelativePath(string fromPath, string toPath) => Path.GetRelativePath(fromPath, toPath);
    /// <summary>
    /// Path.GetFullPath takes its arguments in the opposite order: toPath is resolved against
    /// fromPath as the base, so ("/tmp/", "sub/a") gives "/tmp/sub/a", while an absolute toPath
    /// comes back normalized.
    /// </summary>
    public string GetAbsolutePath(string fromPath, string toPath) => Path.GetFullPath(toPath, fromPath);
}
