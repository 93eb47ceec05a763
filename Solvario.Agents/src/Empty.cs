using System;

namespace Solvario.Agents {
    /// <summary>
    /// Universal value to be used as the message type in the situation where
    /// only linking is important, and not the actual content of the message.
    /// This eliminates the need to use object, which is obviously not type safe,
    /// when it's really an empty message type such as this. Also, this hides the
    /// constructor so that there can only ever be one, singular instance of this
    /// message type.
    /// </summary>
    [Serializable]
    public sealed class Empty : ICloneable, IEquatable<Empty> {
        /// <summary>
        /// The singular shared instance of this message type
        /// </summary>
        public static Empty Instance { get { return sInstance; } }
        /// <summary>
        /// Static fields are not part of serialized state, so a deserialized Empty is a separate
        /// object from Instance; this is why equality below never compares references.
        /// </summary>
        [NonSerialized]
        private static readonly Empty sInstance = new Empty();

        /// <summary>
        /// Explicitly clones object - we don't want a new instance, just the singular shared one
        /// </summary>
        /// <returns>The singular shared instance</returns>
        object ICloneable.Clone() { return Instance; }

        /// <summary>
        /// Explicitly clones object - we don't want a new instance, just the singular shared one
        /// </summary>
        /// <returns>The singular shared instance</returns>
        public Empty Clone() { return Instance; }

        /// <summary>
        /// Hashcode is just 0 because all empty messages are basically the same
        /// </summary>
        /// <returns>0</returns>
        public override int GetHashCode() { return 0; }

        /// <summary>
        /// All empty message objects are the same, regardless of the instance
        /// </summary>
        /// <param name="other">The other object</param>
        /// <returns>True if the other object is an empty message</returns>
        public override bool Equals(object other) { return other is Empty; }

        /// <summary>
        /// All empty message objects are the same, regardless of the instance
        /// </summary>
        /// <param name="other">The other object</param>
        /// <returns>True unless the other object is null</returns>
        public bool Equals(Empty other) { return !ReferenceEquals(other, null); }

        /// <summary>
        /// All empty message objects are the same, regardless of the instance
        /// </summary>
        /// <param name="a">One instance</param>
        /// <param name="b">Another instance</param>
        /// <returns>True if both instances are null or neither is</returns>
        public static bool operator ==(Empty a, Empty b) {
            // ReferenceEquals is used because == here would call this operator again and recurse.
            // A null equals only another null; any two non-null references are equal.
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return ReferenceEquals(a, b);
            return true;
        }

        /// <summary>
        /// All empty message objects are the same, regardless of the instance
        /// </summary>
        /// <param name="a">One instance</param>
        /// <param name="b">Another instance</param>
        /// <returns>False if both instances are null or neither is</returns>
        public static bool operator !=(Empty a, Empty b) {
            // Exact negation of == for every input, including two nulls, which give false here.
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return !ReferenceEquals(a, b);
            return false;
        }

        /// <summary>
        /// Returns text representation of the object
        /// </summary>
        /// <returns>Empty parens to describe empty message object</returns>
        public override string ToString() { return "(Empty)"; }

        /// <summary>
        /// Hidden singleton instance constructor
        /// </summary>
        private Empty() { }
    }
}
