/*
 * Carries the outcome of an operation back to its poster through a task completion source.
 * Complete, CompleteCanceled and CompleteFaulted each use a Try call, so any call after the first
 * outcome is ignored instead of throwing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Solvario.Agents
{
    /// <summary>
    /// An operation whose poster awaits Completion; the first of the three outcomes wins.
    /// </summary>
    public abstract class Operation<TResult, TProgress> : Operation
    {
        protected Operation()
        {
        }

        protected Operation(CancellationToken cancellationToken)
            : base(cancellationToken)
        {
        }

        public Task<TResult> Completion
        {
            get { return mCompletionSource.Task; }
        }

        public void Complete(TResult result)
        {
            mCompletionSource.TrySetResult(result);
        }

        public void CompleteCanceled()
        {
            // The canceled task carries the operation's own token, so an awaiter's
            // OperationCanceledException reports that token.
            mCompletionSource.TrySetCanceled(CancellationToken);
        }

        public void CompleteFaulted(Exception exception)
        {
            mCompletionSource.TrySetException(exception);
        }

        /// <summary>
        /// RunContinuationsAsynchronously keeps the poster's awaiting code from running inline on
        /// the thread of the handler that completes the operation.
        /// </summary>
        private readonly TaskCompletionSource<TResult> mCompletionSource =
            new TaskCompletionSource<TResult>(TaskCreationOptions.RunContinuationsAsynchronously);
    }
}
