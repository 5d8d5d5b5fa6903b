/*
 * Holds an immutable pair of a modulo and an id with value equality, so instances holding the same
 * pair compare equal, hash alike and print as "modulo / id".
 */
using System;

namespace Draderel.Common
{
    public class ModuloSplit : IEquatable<ModuloSplit>
    {
        public int Modulo { get; }
        public int Id { get; }

        public ModuloSplit(int modulo, int id)
        {
            Modulo = modulo;
            Id = id;
        }
        public override string ToString()
        {
            return $"{Modulo} / {Id}";
        }

        public bool Equals(ModuloSplit other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Modulo == other.Modulo && Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type check means a subclass instance with the same values never equals this
            // one, which keeps equality symmetric.
            if (obj.GetType() != typeof(ModuloSplit))
            {
                return false;
            }

            return Equals((ModuloSplit)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the multiplication wrap on overflow instead of throwing; for
                // example, Modulo 4 and Id 1 give 1588 ^ 1 = 1589.
                return (Modulo * 397) ^ Id;
            }
        }

        public static bool operator ==(ModuloSplit left, ModuloSplit right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal, and
            // otherwise calls the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(ModuloSplit left, ModuloSplit right)
        {
            return !Equals(left, right);
        }
    }
}
