using System;
using System.Threading;
using System.Threading.Tasks;

namespace Solvario.Agents
{
    /// <summary>
    /// Completion that runs once however often it is asked for: OnComplete does the work,
    /// OnCompleted cleans up after it, and only then does Completion complete.
    /// </summary>
    public abstract class CompletableObject
    {
        protected Task Completion
        {
            get { return mCompletionSource.Task; }
        }

        protected Boolean IsCompleting
        {
            get { return Volatile.Read(ref mIsCompleting) != 0; }
        }

        /// <summary>
        /// Only the first call counts; later calls, whatever their flag, return at once.
        /// </summary>
        protected void CompleteObject(Boolean discardAvailableMessages)
        {
            if (Interlocked.Exchange(ref mIsCompleting, 1) != 0)
                return;

            Task completeTask;
            try
            {
                completeTask = OnComplete(discardAvailableMessages);
            }
            catch (Exception exception)
            {
                completeTask = Task.FromException(exception);
            }

            completeTask.ContinueWith(t =>
            {
                try
                {
                    OnCompleted();
                }
                finally
                {
                    mCompletionSource.SignalCompletion();
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        protected void DisposeObject()
        {
            CompleteObject(true);
            Completion.Wait();
        }

        protected abstract Task OnComplete(Boolean discardAvailableMessages);

        protected virtual void OnCompleted()
        {
        }

        private readonly TaskCompletionSource mCompletionSource = new TaskCompletionSource();
        private Int32 mIsCompleting;
    }
}
