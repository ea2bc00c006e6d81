using System;

namespace QualeRa.ImportExport;

/// <summary>
/// A model type and its name.
/// </summary>
public class ImportExportType
{
    public Type Type { get; set; }
    public string Name { get; set; }
}
