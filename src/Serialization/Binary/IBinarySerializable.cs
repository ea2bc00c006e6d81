/*
 * Marks types that write their own data into a BinarySerializationInfo; the object serializer and
 * deserializer require it.
 */
namespace QualeRa.ImportExport.Serialization.Binary
{
    public interface IBinarySerializable
    {
        void Serialize(BinarySerializationInfo serializationInfo);
    }
}
