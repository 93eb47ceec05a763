/*
 * Runs an operation handler, either a synchronous Func returning a result or an async Func
 * returning a Task of the result. It settles the Operation with Complete, CompleteCanceled or
 * CompleteFaulted. Before calling the handler it must acquire the operation and check its
 * cancellation token. Agent-level events go through AgentHooks; unlike the message and information
 * handlers, this class raises no AgentDispatcherHooks callbacks.
 */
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
            var operation = message as TMessage;

            // When TryAcquire returns false, the handler returns without running the callback or
            // completing the operation.
            if (operation.TryAcquire() == false)
                return;

            // A cancellation requested before the handler starts completes the operation as
            // canceled, without calling the handler or raising any event.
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
            AgentHooks.RaiseOperationHandlerStarted(_Agent, operation, Callback);

            try
            {
                var result = Callback(operation);
                operation.Complete(result);
                AgentHooks.RaiseOperationHandlerFinished(_Agent, operation, Callback);
            }
            catch (OperationCanceledException exception)
            {
                // OperationCanceledException is caught before Exception, from which it derives, so
                // the operation is settled as canceled rather than faulted; the failed event is
                // still raised.
                operation.CompleteCanceled();
                AgentHooks.RaiseOperationHandlerFailed(_Agent, operation, Callback, exception);
            }
            catch (Exception exception)
            {
                operation.CompleteFaulted(exception);
                AgentHooks.RaiseOperationHandlerFailed(_Agent, operation, Callback, exception);
            }
        }

        private void _InvokeAsync(TMessage operation)
        {
            AgentHooks.RaiseOperationHandlerStarted(_Agent, operation, AsyncCallback);

            AsyncCallback(operation).ContinueWith(task =>
            {
                // IsCanceled is tested before IsFaulted, and a TaskCanceledException wrapping the
                // task is created so the failed event still receives an exception. task.Result is
                // read only in the last branch, where the task ran to completion, so reading it
                // does not throw.
                if (task.IsCanceled == true)
                {
                    operation.CompleteCanceled();
                    AgentHooks.RaiseOperationHandlerFailed(_Agent, operation, AsyncCallback, new TaskCanceledException(task));
                }
                else
                if (task.IsFaulted == true)
                {
                    operation.CompleteFaulted(task.Exception.InnerException);
                    AgentHooks.RaiseOperationHandlerFailed(_Agent, operation, AsyncCallback, task.Exception.InnerException);
                }
                else
                {
                    operation.Complete(task.Result);
                    AgentHooks.RaiseOperationHandlerFinished(_Agent, operation, AsyncCallback);
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// The agent is the object the handler's delegate is bound to.
        /// </summary>
        private IAgent _Agent
        {
            get
            {
                // Uses whichever delegate the constructor set; the result is null when the bound
                // target is not an IAgent.
                if (Callback != null)
                    return Callback.Target as IAgent;
                else
                    return AsyncCallback.Target as IAgent;
            }
        }
    }
}
