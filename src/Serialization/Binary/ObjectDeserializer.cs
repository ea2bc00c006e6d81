/*
 * Reads the entry table written by ObjectSerializer, then rebuilds objects lazily starting from
 * the root id. Each id is built at most once and cached, so shared references come back as the
 * same instance. Classes are built by calling their constructor that takes a
 * BinaryDeserializationInfo, public or not, after the type name at the start of the entry is read.
 * The table and cache are fields, so an instance handles one Deserialize at a time.
 */
using System;
using System.IO;
using System.Reflection;

namespace QualeRa.ImportExport.Serialization.Binary;

/// <summary>
/// Reads ObjectSerializer's output, creating each id's instance once by its constructor.
/// </summary>
public class ObjectDeserializer : IObjectDeserializer
{
    private byte[][] entries;
    private object[] instances;

    public T Deserialize<T>(Stream stream) where T : class, IBinarySerializable
    {
        var reader = new BinaryReader(stream);
        // Slot 0 stays empty because id 0 means null, and ids 1 to count index the table directly:
        // a count of 3 allocates 4 slots.
        entries = new byte[reader.ReadInt32() + 1][];
        instances = new object[entries.Length];
        for (var referenceId = 1; referenceId < entries.Length; referenceId++)
            entries[referenceId] = reader.ReadBytes(reader.ReadInt32());
        // The root id comes after all entries, so it is read last.
        return ((IObjectDeserializer)this).GetReference<T>(reader.ReadUInt32());
    }

    /// <summary>
    /// Each entry starts with the assembly-qualified type name written by AddReference, which
    /// Type.GetType resolves.
    /// </summary>
    T IObjectDeserializer.GetReference<T>(uint referenceId) => (T)Get(referenceId, serializationInfo =>
        Create(Type.GetType(serializationInfo.Reader.ReadString()), serializationInfo));

    T IObjectDeserializer.GetCollectionReference<T>(uint referenceId, Func<IDeserializableCollection> collectionFactory) =>
        (T)Get(referenceId, serializationInfo =>
        {
            var collection = collectionFactory();
            collection.Deserialize(serializationInfo);
            return collection.Collection;
        });

    string IObjectDeserializer.GetStringReference(uint referenceId) =>
        (string)Get(referenceId, serializationInfo => serializationInfo.Reader.ReadString());

    /// <summary>
    /// Value objects have no id and no type name, so they are built directly from their nested
    /// bytes and are never cached.
    /// </summary>
    T IObjectDeserializer.CreateValueObject<T>(byte[] data) =>
        (T)Create(typeof(T), new BinaryDeserializationInfo(data, this));

    /// <summary>
    /// Id 0 yields null without touching the table; any other id is created once and then served
    /// from instances.
    /// </summary>
    private object Get(uint referenceId, Func<BinaryDeserializationInfo, object> create) => referenceId == 0 ? null :
        instances[referenceId] ??= create(new BinaryDeserializationInfo(entries[referenceId], this));

    private static object Create(Type type, BinaryDeserializationInfo serializationInfo) =>
        Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
            [serializationInfo], null);
}
