/*
 * Wraps one information handler delegate, either a synchronous Action or an async Func returning
 * Task, as an IHandler that a dispatcher action block calls once per message. Around each call it
 * raises the agent-level started, finished or failed events through AgentHooks, then the
 * process-wide AgentDispatcherHooks failed and completed callbacks. Exceptions from the handler
 * are reported there and not rethrown, so the calling block keeps processing later messages.
 */
using Solvario.Agents.Dispatcher;
using System;
using System.Threading.Tasks;

namespace Solvario.Agents.Dispatcher
{
    internal sealed class InformationHandler<TMessage> : IHandler where TMessage : Information
    {
        public InformationHandler(Action<TMessage> callback)
        {
            Verify.NotNull(callback, "callback");
            Callback = callback;
        }

        public InformationHandler(Func<TMessage, Task> asyncCallback)
        {
            Verify.NotNull(asyncCallback, "asyncCallback");
            AsyncCallback = asyncCallback;
        }

        void IHandler.Invoke(Message message)
        {
            // The dispatcher only routes instances of this handler's message type here, so the as
            // cast yields the message itself. Exactly one of the two callbacks is set, by
            // whichever constructor ran.
            var information = message as TMessage;

            if (Callback != null)
                _InvokeSync(information);
            else
            if (AsyncCallback != null)
                _InvokeAsync(information);
        }

        public Action<TMessage> Callback { get; private set; }
        public Func<TMessage, Task> AsyncCallback { get; private set; }

        private void _InvokeSync(TMessage message)
        {
            AgentHooks.RaiseInformationHandlerStarted(_Agent, message, Callback);

            try
            {
                Callback(message);
                AgentHooks.RaiseInformationHandlerFinished(_Agent, message, Callback);
            }
            catch (Exception exception)
            {
                _HandleException(message, exception);
                _CallInformationHandlerFailedHook(message, exception);
            }
            finally
            {
                // Runs after both success and failure, so the completed hook fires once per
                // message either way.
                _CallInformationHandlerCompletedHook(message);
            }
        }

        private void _InvokeAsync(TMessage message)
        {
            AgentHooks.RaiseInformationHandlerStarted(_Agent, message, AsyncCallback);

            // Invoke returns as soon as the callback hands back its Task, so the action block
            // counts the message as done at that point. The hooks below run later, on whichever
            // thread completes the task.
            AsyncCallback(message).ContinueWith(task =>
            {
                if (task.IsFaulted == true)
                {
                    // InnerException takes the first exception out of the AggregateException. A
                    // canceled task is not faulted, so it takes the finished branch.
                    _HandleException(message, task.Exception.InnerException);
                    _CallInformationHandlerFailedHook(message, task.Exception.InnerException);
                }
                else
                {
                    AgentHooks.RaiseInformationHandlerFinished(_Agent, message, AsyncCallback);
                }

                _CallInformationHandlerCompletedHook(message);
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        private void _HandleException(Message message, Exception exception)
        {
            AgentHooks.RaiseInformationHandlerFailed(_Agent, message, _Handler, exception);
        }

        private Delegate _Handler
        {
            get
            {
                if (Callback != null)
                    return Callback;
                else
                    return AsyncCallback;
            }
        }

        /// <summary>
        /// The agent is the object the handler's delegate is bound to.
        /// </summary>
        private IAgent _Agent
        {
            // Null when the bound target does not implement IAgent.
            get { return _Handler.Target as IAgent; }
        }

        private void _CallInformationHandlerFailedHook(Message message, Exception exception)
        {
            var hook = AgentDispatcherHooks.InformationHandlerFailed;

            if (hook != null)
                hook(message, exception);
        }

        private void _CallInformationHandlerCompletedHook(Message message)
        {
            var hook = AgentDispatcherHooks.InformationHandlerCompleted;

            if (hook != null)
                hook(message);
        }
    }
}
