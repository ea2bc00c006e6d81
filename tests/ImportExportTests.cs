/*
 * Checks the registry, the file system wrapper together with XML, the binary object serializer and
 * chunk unpacking, each through a round trip via temporary files or memory streams. The test class
 * itself acts as a string importer and exporter with ".TXT" and ".*" extensions, so lookups by
 * type, path and wildcard can be observed. Node and Label form a small graph with a shared child
 * and a null, which shows that identity and nulls survive binary serialization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QualeRa.ImportExport.Serialization;
using QualeRa.ImportExport.Serialization.Binary;
using QualeRa.ImportExport.Serialization.ExternalFileDataChunkSerialization;
using Xunit;
using FileInfo = QualeRa.ImportExport.Serialization.ExternalFileDataChunkSerialization.FileInfo;

namespace QualeRa.ImportExport.Tests;

/// <summary>
/// Tests each job of the library, this class being the text importer and exporter.
/// </summary>
public class ImportExportTests : IFileImporter, IFileExporter
{
    public Type ImportType => typeof(string);
    public Type ExportType => typeof(string);
    /// <summary>
    /// The upper-case ".TXT" exercises case-insensitive matching of ".txt" paths, and ".*" matters
    /// only where wildcards are allowed.
    /// </summary>
    public IFileFormat FileFormat { get; } = new FileFormat { Extensions = { ".TXT", ".*" } };

    public object Import(string filePath, IImportExportOptionProvider optionProvider) => File.ReadAllText(filePath);
    public object Import(Stream inputStream, IImportExportOptionProvider optionProvider) => null;
    public bool Export(object model, Stream outputStream) => false;

    public bool Export(object model, string filePath)
    {
        File.WriteAllText(filePath, (string)model);
        return true;
    }

    [Fact]
    public void ServiceExportsImportsBackAndNotifies()
    {
        var service = new FileImportExportService();
        var names = "";
        // Each raised property name is appended, so the expected string at the end checks both the
        // order and the number of notifications.
        service.PropertyChanged += (sender, e) => names += e.PropertyName + " ";
        service.RegisterFileImporter(this);
        service.RegisterFileExporter(this);
        service.RegisterImportExportType(new ImportExportType { Type = typeof(string) });
        // GetTempFileName creates a file, and appending ".txt" gives a fresh path that the
        // importer's extension matches.
        var path = Path.GetTempFileName() + ".txt";
        Assert.True(service.Export("hello", path));
        Assert.Equal("hello", service.Import<string>(path, out var importer));
        Assert.Same(this, importer);
        Assert.Single(service.ImportableTypes);
        // Without the wildcard, ".csv" matches neither extension, yet the default lookup allows
        // ".*" and returns this importer.
        Assert.Empty(service.FindLikelyFileImporters("a.csv"));
        Assert.Same(this, service.FindDefaultImporter(typeof(string), "a.csv"));
        // int is not assignable to string, so no exporter is found.
        Assert.Null(service.FindDefaultExporter(typeof(int)));
        service.UnRegisterFileImporter(this);
        // With no importer left, both the out importer and the result are null.
        Assert.Null(service.Import<string>(path, out importer));
        Assert.Null(importer);
        Assert.Empty(service.ImportableTypes);
        // Each importer change raises two names, the exporter one and the type two, giving seven
        // in registration order.
        Assert.Equal("FileImporters ImportableTypes FileExporters ImportExportTypes ImportableTypes FileImporters " +
            "ImportableTypes ", names);
    }

    [Fact]
    public void FileSystemOverwritesOnCommitMapsPathsAndKeepsXml()
    {
        var fileSystem = new FileSystem();
        var path = fileSystem.GetTempFileName();
        // Disposing without Commit deletes the temporary file, so the target stays as
        // GetTempFileName created it, empty.
        using (var overwrite = fileSystem.CreateSafeOverwriteFile(path))
            File.WriteAllText(overwrite.TempFilePath, "lost");
        Assert.Empty(File.ReadAllText(path));
        using (var overwrite = fileSystem.CreateSafeOverwriteFile(path))
        {
            File.WriteAllText(overwrite.TempFilePath, "new");
            // Commit moves the temporary file over the target, so the following Dispose deletes a
            // path that no longer exists, which File.Delete tolerates.
            overwrite.Commit();
        }
        Assert.Equal("new", File.ReadAllText(path));
        var folder = Path.GetTempPath();
        var file = Path.Combine("sub", "a");
        // Relative and absolute mapping invert each other here: folder plus "sub/a" maps back to
        // "sub/a", and "sub/a" maps forward to folder plus "sub/a".
        Assert.Equal(file, fileSystem.GetRelativePath(folder, folder + file));
        Assert.Equal(folder + file, fileSystem.GetAbsolutePath(folder, file));
        // The XML is written over the same temporary path, and the array round-trips element by
        // element.
        new XmlSerializer().Serialize(path, new[] { "text" });
        Assert.Equal(new[] { "text" }, new XmlSerializer().Deserialize<string[]>(path));
    }

    [Fact]
    public void BinaryRoundTripKeepsValuesSharedInstancesAndNulls()
    {
        var shared = new Node(new("shared"));
        var stream = new MemoryStream();
        // This writes five entries: the root node as 1, "root" as 2, the children list as 3, the
        // shared node as 4 and "shared" as 5; the list holds the ids 4, 0, 4.
        new ObjectSerializer().Serialize(stream, new Node(new("root"), [shared, null, shared]));
        stream.Position = 0;
        var copy = new ObjectDeserializer().Deserialize<Node>(stream);
        Assert.Equal("root", copy.Label.Text);
        // Both slots resolve id 4 to the single cached instance.
        Assert.Same(copy.Children[0], copy.Children[2]);
        Assert.Null(copy.Children[1]);
        // The shared node's null list was written as id 0, so it comes back null, not empty.
        Assert.Null(copy.Children[0].Children);
    }

    [Fact]
    public void ChunkUnpacksToTheFileAndTheFileInfoOfARealFile()
    {
        var guid = Guid.NewGuid();
        var path = Path.GetTempFileName();
        // Two instances built from the same path but with different second arguments compare
        // unequal.
        Assert.False(new FileInfo(path, "sub").Equals(new FileInfo(path, "other")));
        var fileInfo = new FileInfo(path, "sub") { OriginalFileName = "a", Comments = "c" };
        // Built from a path, the FileInfo takes that path as CurrentFileName and the file's own
        // last write time.
        Assert.Equal(path, fileInfo.CurrentFileName);
        Assert.Equal(File.GetLastWriteTime(path), fileInfo.LastWriteTime);
        var data = new MemoryStream();
        var writer = new BinaryWriter(data);
        // Builds the layout the deserializer expects: 16 guid bytes, the six FileInfo fields, then
        // an Int64 length of 1 and one data byte.
        writer.Write(guid.ToByteArray());
        writer.Write("a");
        writer.Write(path);
        writer.Write("c");
        writer.Write(fileInfo.CreationTime.ToBinary());
        writer.Write(fileInfo.LastWriteTime.ToBinary());
        writer.Write("sub");
        writer.Write(1L);
        writer.Write((byte)7);
        var chunk = new DataChunk { Data = data.ToArray() };
        var output = new MemoryStream();
        var deserializer = new ExternalFileDataChunkDeserializer();
        // Unpacking must rebuild an equal FileInfo and copy exactly the one data byte to output.
        Assert.True(fileInfo.Equals(deserializer.UnpackDataChunk(chunk, output)));
        Assert.Equal(new byte[] { 7 }, output.ToArray());
        // The guid is read from the first 16 bytes on its own, without unpacking.
        Assert.Equal(guid, deserializer.ReadMachineConfigurationGuid(chunk));
    }

    /// <summary>
    /// A node with a label and child nodes.
    /// </summary>
    private record Node(Label Label, List<Node> Children = null) : IBinarySerializable
    {
        /// <summary>
        /// ObjectDeserializer reaches this private constructor through reflection; the arguments
        /// are evaluated in order, so the Label value is read before the list id, matching the
        /// order Serialize writes them.
        /// </summary>
        private Node(BinaryDeserializationInfo info) : this(info.GetValue<Label>(), info.GetList<Node>())
        {
        }

        public void Serialize(BinarySerializationInfo info)
        {
            // The order matters: the label's length-prefixed block comes first, then the list id.
            info.AddValue(Label);
            info.AddList(Children);
        }
    }

    /// <summary>
    /// A value type holding a string reference.
    /// </summary>
    private record struct Label(string Text) : IBinarySerializable
    {
        /// <summary>
        /// Reads the single string id that Serialize writes.
        /// </summary>
        private Label(BinaryDeserializationInfo info) : this(info.GetString())
        {
        }

        public void Serialize(BinarySerializationInfo info) => info.AddString(Text);
    }
}
