/*
 * Declares importers that read an object of ImportType from a file path or stream, given an option
 * provider.
 */
using System;
using System.IO;

namespace QualeRa.ImportExport
{
    public interface IFileImporter
    {
        Type ImportType { get; }
        IFileFormat FileFormat { get; }

        object Import(string filePath, IImportExportOptionProvider optionProvider);
        object Import(Stream inputStream, IImportExportOptionProvider optionProvider);
    }
}
