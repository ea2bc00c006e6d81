using System;
using System.IO;

namespace QualeRa.ImportExport.Serialization.ExternalFileDataChunkSerialization;

/// <summary>
/// Reads a chunk whose Data holds, as BinaryWriter writes them: the machine configuration Guid's 16 bytes;
/// FileInfo's OriginalFileName, CurrentFileName, Comments, CreationTime and LastWriteTime (DateTime.ToBinary)
/// and SubDirectory; the file's length (Int64) and bytes.
/// </summary>
public class ExternalFileDataChunkDeserializer : IExternalFileDataChunkDeserializer
{
    public FileInfo UnpackDataChunk(DataChunk chunk, Stream outputStream)
    {
        var reader = new BinaryReader(new MemoryStream(chunk.Data, 16, chunk.Data.Length - 16));
        var fileInfo = new FileInfo
        {
            OriginalFileName = reader.ReadString(),
            CurrentFileName = reader.ReadString(),
            Comments = reader.ReadString(),
            CreationTime = DateTime.FromBinary(reader.ReadInt64()),
            LastWriteTime = DateTime.FromBinary(reader.ReadInt64()),
            SubDirectory = reader.ReadString()
        };
        outputStream.Write(reader.ReadBytes((int)reader.ReadInt64()));
        return fileInfo;
    }

    public FileInfo ReadFileInfo(DataChunk chunk) => UnpackDataChunk(chunk, Stream.Null);

    public Guid ReadMachineConfigurationGuid(DataChunk chunk) => new Guid(chunk.Data.AsSpan(0, 16));
}
