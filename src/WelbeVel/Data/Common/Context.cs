/*
 * Base for the data contexts. Its virtual Add and Delete overloads only reject null arguments with
 * ArgumentNullException and store nothing, so overrides call base first to validate before
 * touching their own collection. An overload that a subclass does not override stays a
 * validation-only no-op. DeleteAll, Get and GetAll have no shared behaviour, and each subclass
 * must implement them.
 */
using System;

namespace WelbeVel.Data.Common
{
    public abstract class Context : IContext
    {
        protected Context()
        {

        }

        public virtual void Add(object objectToAdd)
        {
            if (objectToAdd == null)
            {
                throw new ArgumentNullException("objectToAdd");
            }
        }

        /// <summary>
        /// The object is checked before the key, so when both are null the object's exception is
        /// thrown.
        /// </summary>
        public virtual void Add(string key, object objectToAdd)
        {
            if (objectToAdd == null)
            {
                throw new ArgumentNullException("objectToAdd");
            }

            if (key == null)
            {
                throw new ArgumentNullException("ids");
            }
        }

        public virtual void Delete(object objectToDelete)
        {
            if (objectToDelete == null)
            {
                throw new ArgumentNullException("objectToDelete");
            }
        }

        public virtual void Delete(string key, object objectToDelete)
        {
            if (objectToDelete == null)
            {
                throw new ArgumentNullException("objectToAdd");
            }

            if (key == null)
            {
                throw new ArgumentNullException("ids");
            }
        }

        public virtual void Delete(string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("ids");
            }
        }

        public abstract void DeleteAll();

        public abstract object Get(string name);

        public abstract object[] GetAll();
    }
}
