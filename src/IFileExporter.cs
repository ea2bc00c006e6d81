/*
 * Declares exporters that write an object to a file path or stream, each tied to one type and
 * format.
 */
using System;
using System.IO;

namespace QualeRa.ImportExport
{
    public interface IFileExporter
    {
        Type ExportType { get; }
        IFileFormat FileFormat { get; }

        bool Export(object model, string filePath);
        bool Export(object model, Stream outputStream);
    }
}
