/*
 * Walks the object graph from the root, giving each distinct object, collection and string a
 * 1-based id and its own entry in first-seen order, then writes the entries and the root id in the
 * format described above. Objects and collections are deduplicated by reference and strings by
 * value, in separate maps. Serialize resets these fields on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace QualeRa.ImportExport.Serialization.Binary;

/// <summary>
/// Writes the count of entries, each one's length and bytes, then the root's id; 0 is null.
/// </summary>
public class ObjectSerializer : IObjectSerializer
{
    private Dictionary<object, uint> references;
    private Dictionary<string, uint> strings;
    private List<BinarySerializationInfo> entries;

    public void Serialize(Stream stream, IBinarySerializable root)
    {
        // With reference equality, two records that are equal by value stay separate entries, so
        // identity alone decides sharing.
        references = new(ReferenceEqualityComparer.Instance);
        // Strings are deduplicated by value, so equal texts share one id even when they are
        // different instances.
        strings = new();
        entries = [];
        // Adding the root recursively adds everything it reaches, so every entry exists before the
        // count is written.
        var rootId = ((IObjectSerializer)this).AddReference(root);
        var writer = new BinaryWriter(stream);
        writer.Write(entries.Count);
        entries.ForEach(entry => entry.WriteTo(writer));
        writer.Write(rootId);
    }

    uint IObjectSerializer.AddReference<T>(T instance) => Add(references, instance, serializationInfo =>
    {
        serializationInfo.Writer.Write(instance.GetType().AssemblyQualifiedName);
        instance.Serialize(serializationInfo);
    });

    uint IObjectSerializer.AddCollectionReference(ISerializableCollection serializableCollection) =>
        Add(references, serializableCollection.Collection, serializableCollection.Serialize);

    uint IObjectSerializer.AddStringReference(string instance) =>
        Add(strings, instance, serializationInfo => serializationInfo.Writer.Write(instance));

    private uint Add<TKey>(Dictionary<TKey, uint> ids, TKey key, Action<BinarySerializationInfo> write)
    {
        if (key == null)
            return 0;
        if (!ids.TryGetValue(key, out var id))
        {
            var serializationInfo = new BinarySerializationInfo(this);
            // The entry is added and the id stored before write runs, so nested references get
            // later ids and a reference back to this key returns its id instead of recursing.
            entries.Add(serializationInfo);
            // The id is the new count, which makes ids 1-based: the first entry gets 1 and the
            // second gets 2.
            ids[key] = id = (uint)entries.Count;
            write(serializationInfo);
        }
        return id;
    }
}
