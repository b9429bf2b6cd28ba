/*
 * Holds a loosely typed key and value as object, so value types are boxed and callers must cast on
 * read.
 */
namespace Data.Repositories
{
    public class Pair
    {
        private object _key;
        private object _value;

        public Pair()
        {
        }

        /// <summary>
        /// Assigns through the properties, which only store into the backing fields.
        /// </summary>
        public Pair(object oKey, object oValue)
        {
            this.key = oKey;
            this.value = oValue;
        }

        public object key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        public object value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
}
