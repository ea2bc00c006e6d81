/*
 * Handle for overwriting a file through a temporary path, finished by Commit and released by
 * Dispose.
 */
using System;

namespace QualeRa.ImportExport
{
    public interface ISafeFileOverwrite : IDisposable
    {
        string TempFilePath { get; }
        void Commit();
    }
}
