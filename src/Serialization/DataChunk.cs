namespace QualeRa.ImportExport.Serialization;

/// <summary>
/// A block of serialized data.
/// </summary>
public class DataChunk
{
    public byte[] Data { get; set; }
}
