/*
 * Reads or writes a whole file as one object of type T, using a new XmlSerializer for each call;
 * the using block disposes the stream even when serialization throws.
 */
using System.IO;

namespace QualeRa.ImportExport;

/// <summary>
/// XML files through System.Xml.Serialization.
/// </summary>
public class XmlSerializer : IXmlSerializer
{
    public T Deserialize<T>(string filePath)
    {
        using (var stream = File.OpenRead(filePath))
            return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(stream);
    }

    public void Serialize<T>(string filePath, T obj)
    {
        // File.Create replaces any existing content of the file.
        using (var stream = File.Create(filePath))
            new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(stream, obj);
    }
}
