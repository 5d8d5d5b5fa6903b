/*
 * Holds one step as a value pair of the upper bound UpTo and an amount Stock, with value equality
 * over both numbers.
 */
namespace Draderel.Common.Interface
{
    using System;
    public struct BestandsstaffelungStep: IEquatable<BestandsstaffelungStep>
    {
        public bool Equals(BestandsstaffelungStep other)
        {
            return UpTo == other.UpTo && Stock == other.Stock;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is BestandsstaffelungStep)
            {
                var step = (BestandsstaffelungStep)obj;
                return this.Equals(step);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Scaling UpTo by 397 before the XOR keeps swapped pairs apart: (1,2) hashes to
            // 397^2=399, while (2,1) gives 794^1=795.
            return this.UpTo.GetHashCode() * 397 ^ this.Stock.GetHashCode();
        }

        public static bool operator ==(BestandsstaffelungStep left, BestandsstaffelungStep right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(BestandsstaffelungStep left, BestandsstaffelungStep right)
        {
            // Defined through == so the two operators cannot disagree.
            return !(left == right);
        }

        public long UpTo
        {
            get;
            set;
        }

        public long Stock
        {
            get;
            set;
        }
    }

}
