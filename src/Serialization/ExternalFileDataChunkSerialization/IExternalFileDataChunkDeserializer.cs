/*
 * Reads a DataChunk: unpacks its file data into an output stream and returns its FileInfo, or
 * reads just the FileInfo or a machine configuration Guid.
 */
using System;
using System.IO;

namespace QualeRa.ImportExport.Serialization.ExternalFileDataChunkSerialization
{
    public interface IExternalFileDataChunkDeserializer
    {
        FileInfo UnpackDataChunk(DataChunk chunk, Stream outputStream);
        FileInfo ReadFileInfo(DataChunk chunk);
        Guid ReadMachineConfigurationGuid(DataChunk chunk);
    }
}
