/*
 * A key-based store of typed values: save, load with a found flag, and delete.
 */
namespace ClientLibraries.Common.PersistentStorage
{
    public interface IPersistentStorage
    {
        void StoreData<T>(string key, T data);

        bool RestoreData<T>(string key, out T data);

        bool RemoveData(string key);
    }
}
