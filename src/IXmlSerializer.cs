/*
 * Reads an object of type T from an XML file and writes one back to a path.
 */
namespace QualeRa.ImportExport
{
    public interface IXmlSerializer
    {
        T Deserialize<T>(string filePath);
        void Serialize<T>(string filePath, T obj);
    }
}
