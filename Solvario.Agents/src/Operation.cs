using System;
using System.Threading;

namespace Solvario.Agents
{
    /// <summary>
    /// A message that asks for work with an outcome; it may reach several handlers, but only the
    /// one that acquires it runs it.
    /// </summary>
    public abstract class Operation : Message
    {
        protected Operation()
            : this(CancellationToken.None)
        {
        }

        protected Operation(CancellationToken cancellationToken)
        {
            mCancellationToken = cancellationToken;
        }

        public CancellationToken CancellationToken
        {
            get { return mCancellationToken; }
        }

        /// <summary>
        /// True for exactly one caller, so an operation that matches several handlers runs once.
        /// </summary>
        public Boolean TryAcquire()
        {
            return Interlocked.Exchange(ref mIsAcquired, 1) == 0;
        }

        private readonly CancellationToken mCancellationToken;
        private Int32 mIsAcquired;
    }
}
