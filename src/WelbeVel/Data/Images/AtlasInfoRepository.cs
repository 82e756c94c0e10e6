/*
 * Typed front for an IContext that holds atlas entries. Each method checks that a context is set,
 * and Add and Delete also check that the entity is not null. The call is then forwarded to the
 * context, and object results are cast back to IAtlasInfo. SetContext lets the backing store be
 * replaced after construction.
 */
using System;
using WelbeVel.Data.Common;

namespace WelbeVel.Data.Images
{
    public class AtlasInfoRepository : IRepository<IAtlasInfo, string>, IAtlasInfoRepository
    {
        private IContext context;

        public AtlasInfoRepository(IContext atlasContext)
        {
            this.SetContext(atlasContext);
        }

        public void SetContext(IContext context)
        {
            if (context == null)
            {
                throw new NullReferenceException("context");
            }

            this.context = context;
        }

        public void Add(IAtlasInfo entity)
        {
            if (this.context == null)
            {
                throw new NullReferenceException("context");
            }

            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            this.context.Add(entity);
        }

        public void Delete(IAtlasInfo entity)
        {
            if (this.context == null)
            {
                throw new NullReferenceException("context");
            }

            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            this.context.Delete(entity);
        }

        public void DeleteAll()
        {
            if (this.context == null)
            {
                throw new NullReferenceException("context");
            }

            this.context.DeleteAll();
        }

        public IAtlasInfo Get(string id)
        {
            // Only the empty string is rejected here. A null id goes on to the context, where
            // AtlasInfoContext finds no match and returns its placeholder.
            if (id == string.Empty)
            {
                throw new ArgumentNullException("name");
            }

            if (this.context == null)
            {
                throw new NullReferenceException("context");
            }

            return this.context.Get(id) as IAtlasInfo;
        }

        public IAtlasInfo[] GetAll()
        {
            if (this.context == null)
            {
                throw new NullReferenceException("context");
            }

            // This cast depends on the context creating its array with element type IAtlasInfo; an
            // array created as plain object[] would come back as null.
            return this.context.GetAll() as IAtlasInfo[];
        }
    }
}
