/*
 * Keeps ordered lists of importers, exporters and model types, and answers lookups by format, path
 * or type by filtering those lists in registration order, so the first match found is the default.
 * Every registry change goes through Change, which updates the list first and then raises
 * PropertyChanged for each affected property, including the derived ImportableTypes. The Import
 * and Export overloads either use an importer or exporter they are given or look up the default
 * one, then delegate to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace QualeRa.ImportExport;

/// <summary>
/// Registry whose default is the first registered importer or exporter that fits.
/// </summary>
public class FileImportExportService : IFileImportExportService
{
    private readonly List<IFileExporter> fileExporters = [];
    private readonly List<IFileImporter> fileImporters = [];
    private readonly List<ImportExportType> importExportTypes = [];

    public event PropertyChangedEventHandler PropertyChanged;

    public IEnumerable<IFileExporter> FileExporters => fileExporters;
    public IEnumerable<IFileImporter> FileImporters => fileImporters;
    public IEnumerable<ImportExportType> ImportExportTypes => importExportTypes;
    /// <summary>
    /// Computed on each read: a registered type counts as importable while some importer's
    /// ImportType is assignable to it, so removing the last such importer empties this without
    /// touching importExportTypes.
    /// </summary>
    public IEnumerable<ImportExportType> ImportableTypes =>
        importExportTypes.Where(type => FindLikelyFileImporters(type.Type).Any());

    /// <summary>
    /// Also raises ImportableTypes, since that property depends on the importers; List.Remove's
    /// result is ignored, so the events fire whether or not the importer was present.
    /// </summary>
    public void UnRegisterFileImporter(IFileImporter fileImporter) =>
        Change(() => fileImporters.Remove(fileImporter), nameof(FileImporters), nameof(ImportableTypes));

    /// <summary>
    /// Exporters do not feed ImportableTypes, so only FileExporters is raised.
    /// </summary>
    public void RegisterFileExporter(IFileExporter fileExporter) =>
        Change(() => fileExporters.Add(fileExporter), nameof(FileExporters));

    public void RegisterFileImporter(IFileImporter fileImporter) =>
        Change(() => fileImporters.Add(fileImporter), nameof(FileImporters), nameof(ImportableTypes));

    public void RegisterImportExportType(ImportExportType type) =>
        Change(() => importExportTypes.Add(type), nameof(ImportExportTypes), nameof(ImportableTypes));

    /// <summary>
    /// Formats are compared with == on interface-typed values, which compares references.
    /// </summary>
    public IFileExporter FindDefaultExporter(IFileFormat format) =>
        fileExporters.FirstOrDefault(exporter => exporter.FileFormat == format);

    /// <summary>
    /// An exporter fits when the given type is its ExportType or derives from or implements it:
    /// string fits an exporter of object, but int does not fit an exporter of string.
    /// </summary>
    public IFileExporter FindDefaultExporter(Type type) =>
        fileExporters.FirstOrDefault(exporter => exporter.ExportType.IsAssignableFrom(type));

    /// <summary>
    /// Narrows the type-matched importers by path with the wildcard allowed, and a null path keeps
    /// the first type match; an importer with { ".TXT", ".*" } is chosen for "a.csv" through ".*".
    /// </summary>
    public IFileImporter FindDefaultImporter(Type importType, string filePath = null) =>
        FindLikelyFileImporters(importType).FirstOrDefault(importer =>
            filePath == null || importer.FileFormat.HasMatchingExtension(filePath, true));

    public IEnumerable<IFileImporter> FindLikelyFileImporters(IFileFormat fileFormat) =>
        fileImporters.Where(importer => importer.FileFormat == fileFormat);

    /// <summary>
    /// The wildcard is not allowed here, so a ".*" entry alone never matches, while ".TXT" still
    /// matches "a.txt".
    /// </summary>
    public IEnumerable<IFileImporter> FindLikelyFileImporters(string filePath) =>
        fileImporters.Where(importer => importer.FileFormat.HasMatchingExtension(filePath));

    /// <summary>
    /// The direction is the reverse of the exporter lookup: the importer's ImportType must be the
    /// requested type or derive from it.
    /// </summary>
    public IEnumerable<IFileImporter> FindLikelyFileImporters(Type importType) =>
        fileImporters.Where(importer => importType.IsAssignableFrom(importer.ImportType));

    public object Import(string filePath, IFileImporter importer, IImportExportOptionProvider optionProvider = null) =>
        importer.Import(filePath, optionProvider);

    /// <summary>
    /// The "as" cast gives null instead of throwing when the importer returns an object of another
    /// type.
    /// </summary>
    public T Import<T>(string filePath, IFileImporter importer, IImportExportOptionProvider optionProvider = null)
        where T : class => Import(filePath, importer, optionProvider) as T;

    /// <summary>
    /// The out importer is assigned before any import, so when no default importer fits it is null
    /// and the result is null without an import being attempted.
    /// </summary>
    public T Import<T>(string filePath, out IFileImporter importer, IImportExportOptionProvider optionProvider = null)
        where T : class => (importer = FindDefaultImporter(typeof(T), filePath)) == null ? null :
            Import<T>(filePath, importer, optionProvider);

    public bool Export(object model, string filePath, IFileExporter exporter) => exporter.Export(model, filePath);

    /// <summary>
    /// Looks up by model's runtime type, not by T, and returns false when no exporter fits; a null
    /// model throws at GetType.
    /// </summary>
    public bool Export<T>(T model, string filePath) where T : class =>
        FindDefaultExporter(model.GetType()) is { } exporter && Export(model, filePath, exporter);

    /// <summary>
    /// Runs the change before notifying, so handlers read the updated lists; property names are
    /// raised in the order given.
    /// </summary>
    private void Change(Action change, params string[] propertyNames)
    {
        change();
        foreach (var propertyName in propertyNames)
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
