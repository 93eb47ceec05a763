/*
 * Exposes process-wide static events that report when messages are published or posted and when
 * handlers start, finish or fail, split into generic, information and operation handler groups.
 * Agent code calls the internal Raise methods. Each one copies its event's delegate into a local,
 * invokes it with a null sender and a new argument object, and discards any exception from
 * subscribers. Reset clears all eleven events at once, so every subscriber in the process is
 * dropped together.
 */
using System;

namespace Solvario.Agents {
    /// <summary>
    /// Global hooks for agent lifecycle/debug/trace events.
    /// </summary>
    /// <remarks>
    /// Hooks must not propagate exceptions into agent core code paths.
    /// Subscribers that throw will be contained by the invoker.
    /// </remarks>
    public static class AgentHooks {
        #region Hook definitions

        /// <summary>
        /// Shared base for every hook payload; the properties have private setters, so a subscriber
        /// can read the agent, message and timestamp but not replace them.
        /// </summary>
        public abstract class AgentHooksEventArgs : EventArgs {
            public DateTime TimestampUtc { get; private set; }
            public IAgent Agent { get; private set; }
            public Message Message { get; private set; }

            protected AgentHooksEventArgs(IAgent agent, Message message) {
                // The timestamp is taken in UTC when the argument object is built, which in the
                // raisers is just before subscribers run, not when the message itself was created.
                this.TimestampUtc = DateTime.UtcNow;
                this.Agent = agent;
                this.Message = message;
            }
        }

        /// <summary>
        /// Publish and post events carry only the agent and the message, with no handler delegate.
        /// </summary>
        public sealed class MessagePublishedEventArgs : AgentHooksEventArgs {
            public MessagePublishedEventArgs(IAgent agent, Message message) : base(agent, message) {}
        }

        public sealed class MessagePostedEventArgs : AgentHooksEventArgs {
            public MessagePostedEventArgs(IAgent agent, Message message) : base(agent, message) {}
        }

        /// <summary>
        /// Handler is the delegate the agent is about to run; the same type serves the message,
        /// information and operation started events, so subscribers can tell the kinds apart only
        /// by which event fired.
        /// </summary>
        public sealed class MessageHandlerStartedEventArgs : AgentHooksEventArgs {
            public Delegate Handler { get; private set; }

            public MessageHandlerStartedEventArgs(IAgent agent, Message message, Delegate handler) : base(agent, message) {
                this.Handler = handler;
            }
        }

        /// <summary>
        /// Finished has the same shape as Started; the argument object says nothing about the
        /// outcome beyond which event was raised.
        /// </summary>
        public sealed class MessageHandlerFinishedEventArgs : AgentHooksEventArgs {
            public Delegate Handler { get; private set; }

            public MessageHandlerFinishedEventArgs(IAgent agent, Message message, Delegate handler) : base(agent, message) {
                this.Handler = handler;
            }
        }

        /// <summary>
        /// Exception is the one thrown by the handler and passed in by the agent; it is only
        /// reported to subscribers here, never rethrown.
        /// </summary>
        public sealed class MessageHandlerFailedEventArgs : AgentHooksEventArgs {
            public Delegate Handler { get; private set; }
            public Exception Exception { get; private set; }

            public MessageHandlerFailedEventArgs(IAgent agent, Message message, Delegate handler, Exception exception) : base(agent, message) {
                this.Handler = handler;
                this.Exception = exception;
            }
        }
        #endregion

        #region Event fields

        /// <summary>
        /// These events are declared in this class, so only this class can invoke them or set them
        /// to null; other code can only add or remove handlers.
        /// </summary>
        public static event EventHandler<MessagePublishedEventArgs> MessagePublished;
        public static event EventHandler<MessagePostedEventArgs> MessagePosted;

        public static event EventHandler<MessageHandlerStartedEventArgs> MessageHandlerStarted;
        public static event EventHandler<MessageHandlerFinishedEventArgs> MessageHandlerFinished;
        public static event EventHandler<MessageHandlerFailedEventArgs> MessageHandlerFailed;

        /// <summary>
        /// The information and operation groups reuse the generic handler argument types rather
        /// than defining their own.
        /// </summary>
        public static event EventHandler<MessageHandlerStartedEventArgs> InformationHandlerStarted;
        public static event EventHandler<MessageHandlerFinishedEventArgs> InformationHandlerFinished;
        public static event EventHandler<MessageHandlerFailedEventArgs> InformationHandlerFailed;

        public static event EventHandler<MessageHandlerStartedEventArgs> OperationHandlerStarted;
        public static event EventHandler<MessageHandlerFinishedEventArgs> OperationHandlerFinished;
        public static event EventHandler<MessageHandlerFailedEventArgs> OperationHandlerFailed;
        #endregion
        /// <summary>
        /// Detaches every subscriber from all eleven events, for example between test runs; events
        /// raised afterwards reach nobody until new handlers are added.
        /// </summary>
        public static void Reset() {
            MessagePublished = null;
            MessagePosted = null;

            MessageHandlerStarted = null;
            MessageHandlerFinished = null;
            MessageHandlerFailed = null;

            InformationHandlerStarted = null;
            InformationHandlerFinished = null;
            InformationHandlerFailed = null;

            OperationHandlerStarted = null;
            OperationHandlerFinished = null;
            OperationHandlerFailed = null;
        }

        #region Agent-internal raisers

        internal static void RaiseMessagePublished(IAgent agent, Message message) {
            // The empty catch keeps subscriber exceptions out of agent code; if one subscriber in
            // a multicast list throws, the subscribers after it are not called for that raise.
            try {
                // Copying to a local first means a concurrent unsubscribe between the null check
                // and the call cannot leave the invocation with a null delegate.
                EventHandler<MessagePublishedEventArgs> eh = MessagePublished;
                // With no subscribers, no argument object is allocated, so an unobserved hook
                // costs only a field read and a comparison.
                if(eh != null)
                    eh(null, new MessagePublishedEventArgs(agent, message));
            } catch(Exception) { }
        }

        internal static void RaiseMessagePosted(IAgent agent, Message message) {
            try {
                EventHandler<MessagePostedEventArgs> eh = MessagePosted;
                if(eh != null)
                    eh(null, new MessagePostedEventArgs(agent, message));
            } catch(Exception) { }
        }

        internal static void RaiseMessageHandlerStarted(IAgent agent, Message message, Delegate handler) {
            try {
                EventHandler<MessageHandlerStartedEventArgs> eh = MessageHandlerStarted;
                if(eh != null)
                    eh(null, new MessageHandlerStartedEventArgs(agent, message, handler));
            } catch(Exception) { }
        }

        internal static void RaiseMessageHandlerFinished(IAgent agent, Message message, Delegate handler) {
            try {
                EventHandler<MessageHandlerFinishedEventArgs> eh = MessageHandlerFinished;
                if(eh != null)
                    eh(null, new MessageHandlerFinishedEventArgs(agent, message, handler));
            } catch(Exception) { }
        }

        /// <summary>
        /// Forwards the failing handler's exception; because the catch below is empty, a subscriber
        /// that itself throws while reporting the failure stays invisible to the agent.
        /// </summary>
        internal static void RaiseMessageHandlerFailed(IAgent agent, Message message, Delegate handler, Exception exception) {
            try {
                EventHandler<MessageHandlerFailedEventArgs> eh = MessageHandlerFailed;
                if(eh != null)
                    eh(null, new MessageHandlerFailedEventArgs(agent, message, handler, exception));
            } catch(Exception) { }
        }

        /// <summary>
        /// Same pattern as the generic raisers but fires only the information-specific event;
        /// MessageHandlerStarted is not raised from here.
        /// </summary>
        internal static void RaiseInformationHandlerStarted(IAgent agent, Message message, Delegate handler) {
            try {
                EventHandler<MessageHandlerStartedEventArgs> eh = InformationHandlerStarted;
                if(eh != null)
                    eh(null, new MessageHandlerStartedEventArgs(agent, message, handler));
            } catch(Exception) { }
        }

        internal static void RaiseInformationHandlerFinished(IAgent agent, Message message, Delegate handler) {
            try {
                EventHandler<MessageHandlerFinishedEventArgs> eh = InformationHandlerFinished;
                if(eh != null)
                    eh(null, new MessageHandlerFinishedEventArgs(agent, message, handler));
            } catch(Exception) { }
        }

        internal static void RaiseInformationHandlerFailed(IAgent agent, Message message, Delegate handler, Exception exception) {
            try {
                EventHandler<MessageHandlerFailedEventArgs> eh = InformationHandlerFailed;
                if(eh != null)
                    eh(null, new MessageHandlerFailedEventArgs(agent, message, handler, exception));
            } catch(Exception) { }
        }

        /// <summary>
        /// Operation variant of the started hook; like the others it passes a null sender, so
        /// subscribers find the source in the Agent property.
        /// </summary>
        internal static void RaiseOperationHandlerStarted(IAgent agent, Message message, Delegate handler) {
            try {
                EventHandler<MessageHandlerStartedEventArgs> eh = OperationHandlerStarted;
                if(eh != null)
                    eh(null, new MessageHandlerStartedEventArgs(agent, message, handler));
            } catch(Exception) { }
        }

        internal static void RaiseOperationHandlerFinished(IAgent agent, Message message, Delegate handler) {
            try {
                EventHandler<MessageHandlerFinishedEventArgs> eh = OperationHandlerFinished;
                if(eh != null)
                    eh(null, new MessageHandlerFinishedEventArgs(agent, message, handler));
            } catch(Exception) { }
        }

        /// <summary>
        /// Differs from RaiseMessageHandlerFailed only in which event field it reads.
        /// </summary>
        internal static void RaiseOperationHandlerFailed(IAgent agent, Message message, Delegate handler, Exception exception) {
            try {
                EventHandler<MessageHandlerFailedEventArgs> eh = OperationHandlerFailed;
                if(eh != null)
                    eh(null, new MessageHandlerFailedEventArgs(agent, message, handler, exception));
            } catch(Exception) { }
        }
        #endregion
    }
}
