/*
 * Adapts a List<T> to the collection interfaces: serializing writes its count and each item's
 * reference id, and deserializing reads the count and appends that many resolved references, nulls
 * included.
 */
using System.Collections;
using System.Collections.Generic;

namespace QualeRa.ImportExport.Serialization.Binary;

/// <summary>
/// A list written as its count and each item's reference.
/// </summary>
internal class SerializableList<T>(List<T> list) : ISerializableCollection, IDeserializableCollection
    where T : class, IBinarySerializable
{
    public IEnumerable Collection => list;

    public void Serialize(BinarySerializationInfo serializationInfo)
    {
        serializationInfo.Writer.Write(list.Count);
        foreach (var item in list)
            serializationInfo.AddReference(item);
    }

    public void Deserialize(BinaryDeserializationInfo serializationInfo)
    {
        // Items are appended to the wrapped list, so the list must start empty to end up with the
        // written count, as GetList's factory ensures.
        for (var count = serializationInfo.Reader.ReadInt32(); count > 0; count--)
            list.Add(serializationInfo.GetReference<T>());
    }
}
