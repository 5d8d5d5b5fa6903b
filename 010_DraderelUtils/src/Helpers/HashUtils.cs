using System.Security.Cryptography;
using System.Text;

namespace Draderel.Utils
{
    /// <summary>
    /// Hashes of texts and objects, to see whether something changed.
    /// </summary>
    public static partial class HashUtils
    {
        /// <summary>
        /// The MD5 hash of the UTF-8 text as lower-case hex; null for null.
        /// </summary>
        public static string CalculateMd5Hash(string input)
        {
            if (input == null)
            {
                return null;
            }
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                var sb = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// The hash of an object's content: its text, or else its JSON form (Serializer.SerializeHash).
        /// </summary>
        public static string CalculateUnicornHash(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            return CalculateMd5Hash(obj as string ?? Serializer.SerializeHash(obj));
        }
    }
}

namespace Draderel
{
    /// <summary>
    /// Builds a hash code from several values: HashCode.Of(a).And(b).AndEach(list).
    /// </summary>
    public struct HashCode
    {
        private readonly long _value;

        private HashCode(long value)
        {
            _value = value;
        }

        public static HashCode Of<T>(T item)
        {
            return new HashCode(17).And(item);
        }

        public HashCode And<T>(T item)
        {
            unchecked
            {
                return new HashCode(_value * 31 + (item == null ? 0 : item.GetHashCode()));
            }
        }

        public HashCode AndEach<T>(System.Collections.Generic.IEnumerable<T> items)
        {
            var result = this;
            if (items != null)
            {
                foreach (var item in items)
                {
                    result = result.And(item);
                }
            }
            return result;
        }

        public static implicit operator int(HashCode hashCode)
        {
            return unchecked((int)hashCode._value);
        }

        public static implicit operator long(HashCode hashCode)
        {
            return hashCode._value;
        }

        public override int GetHashCode()
        {
            return this;
        }
    }
}
