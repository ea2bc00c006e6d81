using System.IO;

namespace QualeRa.ImportExport;

/// <summary>
/// A temporary file beside the target that Commit moves over it.
/// </summary>
public class SafeFileOverwrite(string filePath) : ISafeFileOverwrite
{
    public string TempFilePath { get; } = filePath + "." + Path.GetRandomFileName();

    public void Commit() => File.Move(TempFilePath, filePath, true);
    public void Dispose() => File.Delete(TempFilePath);
}
