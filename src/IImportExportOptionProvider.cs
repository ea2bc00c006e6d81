/*
 * Supplies option objects by requested type; importers and the service's Import methods receive
 * one.
 */
namespace QualeRa.ImportExport
{
    public interface IImportExportOptionProvider
    {
        T GetOptions<T>();
    }
}
