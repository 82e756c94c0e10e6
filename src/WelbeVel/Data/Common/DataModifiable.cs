/*
 * Validates the arguments for reads and writes, then delegates them to the IWrapper it currently
 * holds. The wrapper is set through ChangeDataTypeWrapper, both at construction and later. A
 * different format, such as one from DataFactory.GetWrapper, can therefore be swapped in without
 * building a new object. The file path and object pass through unchanged.
 */
using System;

namespace WelbeVel.Data.Common
{
    public class DataModifiable : IModifiable
    {
        private IWrapper wrapper;

        public DataModifiable(IWrapper wrapper)
        {
            // Going through the setter applies its null check during construction too.
            this.ChangeDataTypeWrapper(wrapper);
        }

        public void ChangeDataTypeWrapper(IWrapper wrapper)
        {
            if (wrapper == null)
            {
                throw new ArgumentNullException("wrapper");
            }

            this.wrapper = wrapper;
        }

        public void Write<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            if (this.wrapper == null)
            {
                throw new NullReferenceException("readwrite");
            }

            // An empty path is rejected with ArgumentNullException as well, not only null.
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }

            // For a value-type T this comparison is always false, so only null references are
            // rejected.
            if (objectToWrite == null)
            {
                throw new ArgumentNullException("objectToWrite");
            }

            this.wrapper.Write(filePath, objectToWrite, append);
        }

        public T Read<T>(string filePath) where T : new()
        {
            if (this.wrapper == null)
            {
                throw new NullReferenceException("readwrite");
            }

            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }

            return this.wrapper.Read<T>(filePath);
        }

        public object Read(string filePath, Type type)
        {
            if (this.wrapper == null)
            {
                throw new NullReferenceException("readwrite");
            }

            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }

            return this.wrapper.Read(filePath, type);
        }
    }

}
