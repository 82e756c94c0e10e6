/*
 * Generic keyed entity store with get, add, delete, list and a settable IContext.
 */
namespace WelbeVel.Data.Common
{
    public interface IRepository<TEntity, in TKey> where TEntity : class
    {
        void SetContext(IContext context);
		
        TEntity Get(TKey id);
        void Add(TEntity entity);

        void Delete(TEntity entity);
        void DeleteAll();

        TEntity[] GetAll();
    }
}
