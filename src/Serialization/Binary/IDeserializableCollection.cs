/*
 * Wraps a collection that fills itself from a BinaryDeserializationInfo; IObjectDeserializer gets
 * instances through a factory callback.
 */
using System.Collections;

namespace QualeRa.ImportExport.Serialization.Binary
{
    internal interface IDeserializableCollection
    {
        IEnumerable Collection { get; }

        void Deserialize(BinaryDeserializationInfo serializationInfo);
    }
}
