/*
 * Typed front for an IContext of sprite infos. Each method checks that a context is set, and Add
 * and Delete also check that the entity is not null. The call is then forwarded to the context,
 * and results are cast back to ISpriteInfo. SetContext lets the store be swapped, with the same
 * null check the constructor uses.
 */
using System;
using WelbeVel.Data.Common;

namespace WelbeVel.Data.Images
{
    public class SpriteInfoRepository : IRepository<ISpriteInfo, string>, ISpriteInfoRepository
    {
        private IContext context;

        public SpriteInfoRepository(IContext imageContext)
        {
            this.SetContext(imageContext);
        }

        public void SetContext(IContext context)
        {
            if (context == null)
            {
                throw new NullReferenceException("context");
            }

            this.context = context;
        }

        public void Add(ISpriteInfo entity)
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

        public void Delete(ISpriteInfo entity)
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

        public ISpriteInfo Get(string id)
        {
            // Only "" is rejected here. A null id reaches the context, where SpriteInfoContext
            // matches nothing and returns its placeholder.
            if (id == string.Empty)
            {
                throw new ArgumentNullException("name");
            }

            if (this.context == null)
            {
                throw new NullReferenceException("context");
            }

            // The as-cast yields null, not an exception, when the context returns an object of
            // another type.
            return this.context.Get(id) as ISpriteInfo;
        }

        public ISpriteInfo[] GetAll()
        {
            if (this.context == null)
            {
                throw new NullReferenceException("context");
            }

            // This works only when the context builds its array as ISpriteInfo[]; a plain object[]
            // would make it return null.
            return this.context.GetAll() as ISpriteInfo[];
        }
    }
}
