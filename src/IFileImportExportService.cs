/*
 * Declares a registry of file importers, exporters and import/export types, with lookups by
 * format, type or file path, and import and export calls that either take an explicit handler or
 * leave its choice to the implementation. It extends INotifyPropertyChanged, so implementers can
 * signal property changes to listeners. Import and export work only through the IFileImporter and
 * IFileExporter instances it holds or is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace QualeRa.ImportExport
{
    public interface IFileImportExportService : INotifyPropertyChanged
    {
        IEnumerable<IFileExporter> FileExporters { get; }
        IEnumerable<IFileImporter> FileImporters { get; }
        IEnumerable<ImportExportType> ImportExportTypes { get; }
        IEnumerable<ImportExportType> ImportableTypes { get; }

        void UnRegisterFileImporter(IFileImporter fileImporter);
        void RegisterFileExporter(IFileExporter fileExporter);
        void RegisterFileImporter(IFileImporter fileImporter);

        void RegisterImportExportType(ImportExportType type);

        IFileExporter FindDefaultExporter(IFileFormat format);
        IFileExporter FindDefaultExporter(Type type);
        /// <summary>
        /// filePath defaults to null, so a lookup can be made by type alone.
        /// </summary>
        IFileImporter FindDefaultImporter(Type importType, string filePath = null);
        IEnumerable<IFileImporter> FindLikelyFileImporters(IFileFormat fileFormat);
        IEnumerable<IFileImporter> FindLikelyFileImporters(string filePath);
        IEnumerable<IFileImporter> FindLikelyFileImporters(Type importType);
        object Import(string filePath, IFileImporter importer, IImportExportOptionProvider optionProvider = null);
        /// <summary>
        /// T is limited to reference types.
        /// </summary>
        T Import<T>(string filePath, IFileImporter importer, IImportExportOptionProvider optionProvider = null) where T : class;
        /// <summary>
        /// Unlike the overload above, this one takes no importer and hands back the importer it
        /// used through the out parameter.
        /// </summary>
        T Import<T>(string filePath, out IFileImporter importer, IImportExportOptionProvider optionProvider = null) where T : class;

        bool Export(object model, string filePath, IFileExporter exporter);
        /// <summary>
        /// No exporter is passed here, so choosing one is left to the implementation.
        /// </summary>
        bool Export<T>(T model, string filePath) where T : class;
    }
}
