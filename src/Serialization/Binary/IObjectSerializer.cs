/*
 * Registers objects, collections and strings during binary serialization and returns a uint
 * reference id for each, mirroring IObjectDeserializer's lookups.
 */
namespace QualeRa.ImportExport.Serialization.Binary
{
    internal interface IObjectSerializer
    {
        uint AddReference<T>(T instance) where T : class, IBinarySerializable;
        uint AddCollectionReference(ISerializableCollection serializableCollection);
        uint AddStringReference(string instance);
    }
}
