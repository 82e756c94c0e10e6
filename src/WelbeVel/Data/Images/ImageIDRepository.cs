/*
 * Typed front for a keyed IContext of sprite locations. Each method checks that a context is set
 * and, where an entity or id is given, that it is not null. The call is then forwarded to the
 * context, and results are cast back to ISpriteLocation. Entries are added with an explicit key
 * through Add(key, entity), and Context.Add checks that key for null.
 */
using System;
using WelbeVel.Data.Common;

namespace WelbeVel.Data.Images
{
    public class ImageIDRepository : IRepository<ISpriteLocation, string>, IImageIDRepository
    {
        private IContext context;

        public ImageIDRepository(IContext imageIDContext)
        {
            this.SetContext(imageIDContext);
        }

        public void SetContext(IContext context)
        {
            if (context == null)
            {
                throw new NullReferenceException("context");
            }

            this.context = context;
        }

        public void Add(string key, ISpriteLocation entity)
        {
            if (this.context == null)
            {
                throw new NullReferenceException("context");
            }

            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            this.context.Add(key, entity);
        }

        public void Delete(ISpriteLocation entity)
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

        public ISpriteLocation Get(string id)
        {
            if (this.context == null)
            {
                throw new NullReferenceException("context");
            }

            // Unlike the atlas and sprite repositories, this rejects null rather than the empty
            // string, since a null key would make the dictionary lookup throw.
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            return this.context.Get(id) as ISpriteLocation;
        }

        public ISpriteLocation[] GetAll()
        {
            if (this.context == null)
            {
                throw new NullReferenceException("context");
            }

            // This returns null if the context's array was not created as ISpriteLocation[].
            return this.context.GetAll() as ISpriteLocation[];
        }

        public void Add(ISpriteLocation entity)
        {
            throw new NotImplementedException();
        }
    }
}
