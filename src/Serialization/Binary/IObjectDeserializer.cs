/*
 * Resolves uint reference ids read from binary data back into objects, collections and strings,
 * and builds value types straight from raw bytes.
 */
using System;
using System.Collections;

namespace QualeRa.ImportExport.Serialization.Binary
{
    internal interface IObjectDeserializer
    {
        T GetReference<T>(uint referenceId) where T : class, IBinarySerializable;
        /// <summary>
        /// The factory supplies the IDeserializableCollection wrapper that reads the collection's
        /// contents.
        /// </summary>
        T GetCollectionReference<T>(uint referenceId, Func<IDeserializableCollection> collectionFactory) 
            where T : class, IEnumerable;
        string GetStringReference(uint referenceId);
        T CreateValueObject<T>(byte[] data) where T : struct, IBinarySerializable;
    }
}
