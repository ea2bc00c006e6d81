/*
 * Wraps one entry's bytes in a reader and turns each id or length it reads back into an object
 * through the deserializer, so reads must follow the same order and kinds as the matching
 * BinarySerializationInfo writes.
 */
using System.Collections.Generic;
using System.IO;

namespace QualeRa.ImportExport.Serialization.Binary;

/// <summary>
/// Gives back an object's values and references in the order written.
/// </summary>
public class BinaryDeserializationInfo
{
    private readonly IObjectDeserializer deserializer;

    internal BinaryDeserializationInfo(byte[] data, IObjectDeserializer deserializer)
    {
        this.deserializer = deserializer;
        Reader = new BinaryReader(new MemoryStream(data));
    }

    public BinaryReader Reader { get; }

    /// <summary>
    /// Reads a 4-byte id; the deserializer returns null for 0 and the cached instance when the id
    /// was resolved before.
    /// </summary>
    public T GetReference<T>() where T : class, IBinarySerializable =>
        deserializer.GetReference<T>(Reader.ReadUInt32());

    public string GetString() => deserializer.GetStringReference(Reader.ReadUInt32());

    /// <summary>
    /// The factory wraps a fresh empty list for SerializableList to fill, and the resulting
    /// List&lt;T&gt; is cached under its id.
    /// </summary>
    public List<T> GetList<T>() where T : class, IBinarySerializable =>
        deserializer.GetCollectionReference<List<T>>(Reader.ReadUInt32(), () => new SerializableList<T>([]));

    /// <summary>
    /// Reads an Int32 length, then that many bytes, which become a separate info for T's
    /// constructor; this reader is left just past the nested value.
    /// </summary>
    public T GetValue<T>() where T : struct, IBinarySerializable =>
        deserializer.CreateValueObject<T>(Reader.ReadBytes(Reader.ReadInt32()));
}
