/*
 * Maps a DataType to a serializer wrapper, so callers read and write through IWrapper whatever
 * format they choose. The constructor builds one instance of each wrapper, and the same instance
 * is returned on every call.
 */
using WelbeVel.Data.Binary;
using WelbeVel.Data.JSON;
using WelbeVel.Data.XML;

namespace WelbeVel.Data.Common
{
    public class DataFactory : IDataFactory
    {
        private readonly NullWrapper nullWrapper;
        private readonly XMLWrapper xmlWrapper;
        private readonly BinaryWrapper binaryWrapper;
        private readonly JSONWrapper jsonWrapper;

        public DataFactory()
        {
            this.nullWrapper = new NullWrapper();
            this.xmlWrapper = new XMLWrapper();
            this.binaryWrapper = new BinaryWrapper();
            this.jsonWrapper = new JSONWrapper();
        }

        public virtual IWrapper GetWrapper(DataType dataType)
        {
            // This is the default for any DataType value the switch does not match.
            IWrapper wrapper = this.nullWrapper;

            switch (dataType)
            {
                case DataType.XML:
                    wrapper = this.xmlWrapper;
                    break;
                case DataType.Binary:
                    wrapper = this.binaryWrapper;
                    break;
                case DataType.JSON:
                    wrapper = this.jsonWrapper;
                    break;
            }

            return wrapper;
        }
    }
}
