/*
 * Collects one object's fields in its own in-memory buffer, writing values inline and references
 * as uint ids obtained from the serializer. ObjectSerializer and AddValue later copy each buffer
 * out through WriteTo as a length-prefixed block.
 */
using System.Collections.Generic;
using System.IO;

namespace QualeRa.ImportExport.Serialization.Binary;

/// <summary>
/// Takes an object's values, and its references as ids.
/// </summary>
public class BinarySerializationInfo
{
    private readonly IObjectSerializer serializer;

    internal BinarySerializationInfo(IObjectSerializer serializer) => this.serializer = serializer;

    public BinaryWriter Writer { get; } = new BinaryWriter(new MemoryStream());

    /// <summary>
    /// Writes the id rather than the object: the serializer assigns the id and queues a new entry
    /// for an unseen object, or returns 0 for null.
    /// </summary>
    public void AddReference<T>(T instance) where T : class, IBinarySerializable =>
        Writer.Write(serializer.AddReference(instance));

    public void AddString(string instance) => Writer.Write(serializer.AddStringReference(instance));

    /// <summary>
    /// Wraps the list so that its count and item ids become a separate entry; the same list
    /// instance always gets the same id.
    /// </summary>
    public void AddList<T>(List<T> list) where T : class, IBinarySerializable =>
        Writer.Write(serializer.AddCollectionReference(new SerializableList<T>(list)));

    /// <summary>
    /// Structs have no identity, so the value is written into a nested buffer embedded here instead
    /// of getting an id; references inside the value still go through the shared serializer.
    /// </summary>
    public void AddValue<T>(T value) where T : struct, IBinarySerializable
    {
        var serializationInfo = new BinarySerializationInfo(serializer);
        value.Serialize(serializationInfo);
        serializationInfo.WriteTo(Writer);
    }

    /// <summary>
    /// The Int32 length goes before the bytes and is the prefix GetValue and ObjectDeserializer
    /// read back; 5 bytes of data become 4 + 5 = 9 bytes.
    /// </summary>
    internal void WriteTo(BinaryWriter writer)
    {
        var data = ((MemoryStream)Writer.BaseStream).ToArray();
        writer.Write(data.Length);
        writer.Write(data);
    }
}
