using Solvario.Agents.Dispatcher;
using System;
using System.Threading.Tasks;

namespace Solvario.Agents.Dispatcher
{
    internal sealed class OperationHandler<TMessage, TResult, TProgress> : IHandler where TMessage : Operation<TResult, TProgress>
    {
        public OperationHandler(Func<TMessage, TResult> callback)
        {
            Verify.NotNull(callback, "callback");
            Callback = callback;
        }

        public OperationHandler(Func<TMessage, Task<TResult>> asyncCallback)
        {
            Verify.NotNull(asyncCallback, "asyncCallback");
            AsyncCallback = asyncCallback;
        }

        void IHandler.Invoke(Message message)
        {
            // TryAcquire lets only one handler claim an operation, so an operation that matches
            // several handlers is executed once.
            var operation = message as TMessage;

            if (operation.TryAcquire() == false)
                return;

            // A request cancelled before the handler starts completes as cancelled without
            // invoking the handler.
            if (operation.CancellationToken.IsCancellationRequested == true)
            {
                operation.CompleteCanceled();
                return;
            }

            if (Callback != null)
                _InvokeSync(operation);
            else
            if (AsyncCallback != null)
                _InvokeAsync(operation);

            return;
        }

        public Func<TMessage, TResult> Callback { get; private set; }
        public Func<TMessage, Task<TResult>> AsyncCallback { get; private set; }

        private void _InvokeSync(TMessage operation)
        {
            try
            {
                var result = Callback(operation);
                operation.Complete(result);
            }
            catch (OperationCanceledException)
            {
                operation.CompleteCanceled();
            }
            catch (Exception exception)
            {
                operation.CompleteFaulted(exception);
            }
        }

        private void _InvokeAsync(TMessage operation)
        {
            AsyncCallback(operation).ContinueWith(task =>
            {
                // Cancellation is checked before fault because a cancelled task is not also
                // faulted.
                if (task.IsCanceled == true)
                    operation.CompleteCanceled();
                else
                if (task.IsFaulted == true)
                    operation.CompleteFaulted(task.Exception.InnerException);
                else
                    operation.Complete(task.Result);
            }, TaskContinuationOptions.ExecuteSynchronously);
        }
    }
}
