/*
 * Wraps a collection that writes itself into a BinarySerializationInfo; it is passed to
 * IObjectSerializer.AddCollectionReference.
 */
using System.Collections;

namespace QualeRa.ImportExport.Serialization.Binary
{
    internal interface ISerializableCollection
    {
        IEnumerable Collection { get; }

        void Serialize(BinarySerializationInfo serializationInfo);
    }
}
