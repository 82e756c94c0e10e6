/*
 * Object store with optional keys: add, delete by object, key or both, clear all, and fetch by
 * name or all at once.
 */
namespace WelbeVel.Data.Common
{
    public interface IContext
    {
        void Add(object objectToAdd);
        void Add(string key, object objectToAdd);

        void Delete(object objectToDelete);
        void Delete(string key, object objectToDelete);
        void Delete(string key);
        void DeleteAll();

        object Get(string name);
        object[] GetAll();
    }
}
