/*
 * Adapts one message handler method, bound either as an Action or as an async Func returning Task,
 * to IHandler for a dispatcher action block. Each call is bracketed by AgentHooks started and
 * finished or failed events for the owning agent, followed by the AgentDispatcherHooks message
 * callbacks. A handler that throws or faults is reported through those events and the exception is
 * swallowed, so one bad message does not stop the block.
 */
using Solvario.Agents.Dispatcher;
using System;
using System.Threading.Tasks;

namespace Solvario.Agents.Dispatcher
{
    internal sealed class MessageHandler<TMessage> : IHandler where TMessage : Message
    {
        /// <summary>
        /// Each of the two constructors sets one delegate; Invoke and _Handler choose the path by
        /// which one is non-null.
        /// </summary>
        public MessageHandler(Action<TMessage> callback)
        {
            Verify.NotNull(callback, "callback");
            Callback = callback;
        }

        public MessageHandler(Func<TMessage, Task> asyncCallback)
        {
            Verify.NotNull(asyncCallback, "asyncCallback");
            AsyncCallback = asyncCallback;
        }

        void IHandler.Invoke(Message message)
        {
            // The cast cannot yield null for messages the dispatcher routes here, since their
            // runtime type was matched against TMessage before posting.
            var requestMessage = message as TMessage;

            if (Callback != null)
                _InvokeSync(requestMessage);
            else
            if (AsyncCallback != null)
                _InvokeAsync(requestMessage);
        }

        public Action<TMessage> Callback { get; private set; }
        public Func<TMessage, Task> AsyncCallback { get; private set; }

        private void _InvokeSync(TMessage message)
        {
            AgentHooks.RaiseMessageHandlerStarted(_Agent, message, Callback);

            try
            {
                Callback(message);
                AgentHooks.RaiseMessageHandlerFinished(_Agent, message, Callback);
            }
            catch (Exception exception)
            {
                _HandleException(message, exception);
                _CallMessageHandlerFailedHook(message, exception);
            }
            finally
            {
                // Fires for both outcomes, after the failed hook when the handler threw.
                _CallMessageHandlerCompletedHook(message);
            }
        }

        private void _InvokeAsync(TMessage message)
        {
            AgentHooks.RaiseMessageHandlerStarted(_Agent, message, AsyncCallback);

            // The block sees the message as handled once the returned Task exists, and the
            // continuation below, not the block, reports the outcome. A canceled task is reported
            // as finished because it is not faulted.
            AsyncCallback(message).ContinueWith(task =>
            {
                if (task.IsFaulted == true)
                {
                    _HandleException(message, task.Exception.InnerException);
                    _CallMessageHandlerFailedHook(message, task.Exception.InnerException);
                }
                else
                {
                    AgentHooks.RaiseMessageHandlerFinished(_Agent, message, AsyncCallback);
                }

                _CallMessageHandlerCompletedHook(message);
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        private void _HandleException(Message message, Exception exception)
        {
            AgentHooks.RaiseMessageHandlerFailed(_Agent, message, _Handler, exception);
        }

        /// <summary>
        /// Prefers the synchronous callback; this delegate is used both for the failed event and to
        /// find the agent.
        /// </summary>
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
            get { return _Handler.Target as IAgent; }
        }

        private void _CallMessageHandlerFailedHook(Message message, Exception exception)
        {
            var hook = AgentDispatcherHooks.MessageHandlerFailed;

            if (hook != null)
                hook(message, exception);
        }

        private void _CallMessageHandlerCompletedHook(Message message)
        {
            var hook = AgentDispatcherHooks.MessageHandlerCompleted;

            if (hook != null)
                hook(message);
        }
    }
}
