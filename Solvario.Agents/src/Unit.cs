/*
 * Models a value with no content: every non-null Unit equals every other one and hashes to 0. The
 * private constructor leaves the static instance as the only one made here, and cloning returns
 * that instance.
 */
using System;

namespace Solvario.Agents
{
    [Serializable]
    public sealed class Unit : ICloneable, IEquatable<Unit>
    {
        private static readonly Unit sInstance = new Unit();

        public static Unit Instance
        {
            get { return sInstance; }
        }
        
        object ICloneable.Clone()
        {
            return Instance;
        }

        public Unit Clone()
        {
            return Instance;
        }

        public override int GetHashCode()
        {
            // A constant hash is consistent with Equals, because all non-null Units compare equal.
            return 0;
        }

        public override bool Equals(object other)
        {
            return Equals(other as Unit);
        }

        public bool Equals(Unit other)
        {
            // The cast to object avoids recursing into the overloaded == operator.
            if ((object)other == null) return false;

            return true;
        }

        public static bool operator ==(Unit a, Unit b)
        {
            // When a is null, the result depends on b: two nulls are equal, and null against an
            // instance is unequal.
            if ((object)a != null)
            {
                return a.Equals(b);
            }

            return object.ReferenceEquals(b, null);
        }

        public static bool operator !=(Unit a, Unit b)
        {
            if ((object)a != null)
            {
                return !a.Equals(b);
            }

            return !object.ReferenceEquals(b, null);
        }

        public override string ToString()
        {
            return "(Unit)";
        }

        private Unit()
        {
        }
    }
}
