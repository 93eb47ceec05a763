/*
 * Routes each posted Message to every handler whose declared parameter type accepts it, and runs
 * each handler in its own dataflow ActionBlock. Each handler is scheduled on the default scheduler
 * or on the concurrent or exclusive side of one shared ConcurrentExclusiveSchedulerPair, chosen by
 * its execution mode. The first matched message also triggers a one-time initialize action on the
 * exclusive scheduler. Completion closes the initialize block and all handler blocks, optionally
 * cancelling queued messages, then closes the scheduler pair, and only after that finishes the
 * task returned to CompletableObject. AgentDispatcherHooks holds process-wide callbacks that the
 * message and information handlers invoke after each call.
 */
using Solvario.Agents.Dispatcher;
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;

namespace Solvario.Agents.Dispatcher
{
    internal sealed class AgentDispatcher : CompletableObject
    {
        public AgentDispatcher(HandlerInfo[] handlerInfos, Object target, Action initializeAction = null)
        {
            Verify.NotNull(handlerInfos, "handlerInfos");
            Verify.NotNull(target, "target");

            // The pair must exist before the two builders below run, because both read it for
            // their TaskScheduler option. mCancellationTokenSource is already set by its field
            // initializer, which runs before this body.
            mSchedulerPair = new ConcurrentExclusiveSchedulerPair(TaskScheduler.Default, AgentGlobals.MaxConcurrencyLevel, AgentGlobals.MaxMessagesPerTask);
            mHandlerEntries = _BuildHandlerEntries(handlerInfos, target);
            mInitializeActionBlock = _BuildInitializeActionBlock(initializeAction);
        }

        public void Post(Message message)
        {
            if (message == null)
                return;

            if (IsCompleting)
                return;

            // A message goes to every matching entry, not just the first. One message of a derived
            // type can therefore run both a handler declared for its own type and one declared for
            // a base type.
            for (Int32 i = 0; i < mHandlerEntries.Length; ++i)
            {
                ref var entry = ref mHandlerEntries[i];

                if (entry.Match(message))
                {
                    // Initialization is lazy: it happens on the first message that matches any
                    // handler, and messages that match nothing never trigger it. The Unit is
                    // posted before the message is handed to the entry.
                    if (mIsInitialized == false)
                        _Initialize();

                    entry.Post(message);
                }
            }
        }

        public void Complete(Boolean discardAvailableMessages)
        {
            CompleteObject(discardAvailableMessages);
        }

        public void Dispose()
        {
            DisposeObject();
        }

        /// <summary>
        /// Re-exposes the base Completion as a public member of this class; it finishes once the
        /// task built in OnComplete is signalled.
        /// </summary>
        public new Task Completion
        {
            get { return base.Completion; }
        }

        protected override Task OnComplete(Boolean discardAvailableMessages)
        {
            var taskSource = new TaskCompletionSource();

            // Every handler block was built with this token, so cancelling drops their queued
            // messages. The initialize block has no token and is only completed.
            if (discardAvailableMessages == true)
                mCancellationTokenSource.Cancel();

            var handlerTasks = _CompleteHandler();
            TaskHelper.WhenAll(handlerTasks)
                .ContinueWith(t1 =>
                {
                    // The pair is completed only after every block has finished. A completed pair
                    // accepts no new tasks, so blocks still draining could no longer schedule work
                    // on it.
                    mSchedulerPair.Complete();
                    mSchedulerPair.Completion
                        .ContinueWith(t2 =>
                        {
                            // Completion is signalled whether the blocks or the pair ended
                            // normally, faulted or canceled, since neither continuation inspects
                            // its task.
                            taskSource.SignalCompletion();
                        }, TaskContinuationOptions.ExecuteSynchronously);
                }, TaskContinuationOptions.ExecuteSynchronously);

            return taskSource.Task;
        }

        protected override void OnCompleted()
        {
            if (mCancellationTokenSource != null)
                mCancellationTokenSource.Dispose();
        }

        private Task[] _CompleteHandler()
        {
            // Slot 0 holds the initialize block and slots 1..n hold the handler blocks; with three
            // handlers the array has four tasks.
            var handlerTasks = new Task[mHandlerEntries.Length + 1];

            mInitializeActionBlock.Complete();
            handlerTasks[0] = mInitializeActionBlock.Completion;

            for (Int32 i = 0; i < mHandlerEntries.Length; ++i)
                handlerTasks[1 + i] = mHandlerEntries[i].Complete();

            return handlerTasks;
        }

        private void _Initialize()
        {
            // This is double-checked locking. The volatile flag lets later calls skip the lock,
            // and the second check under the lock lets only one thread flip it, so the Unit below
            // is posted at most once.
            if (mIsInitialized == true)
                return;

            var lockTaken = false;
            try
            {
                // The ref lockTaken overload lets the finally block release the monitor only if it
                // was actually acquired.
                Monitor.Enter(mSyncIsInitialized, ref lockTaken);

                if (mIsInitialized == true)
                    return;

                mIsInitialized = true;
            }
            finally
            {
                if (lockTaken == true)
                    Monitor.Exit(mSyncIsInitialized);
            }

            // Posted outside the lock by the single thread that set the flag; the block's capacity
            // of one is enough for this single item.
            mInitializeActionBlock.Post(Unit.Instance);
        }

        private ActionBlock<Unit> _BuildInitializeActionBlock(Action initializeAction)
        {
            // Running on the exclusive scheduler keeps the initialize action from overlapping
            // tasks of handlers scheduled on the pair. A null action makes the block a no-op that
            // still completes normally.
            var actionBlockOptions = new ExecutionDataflowBlockOptions()
            {
                BoundedCapacity = 1,
                MaxMessagesPerTask = AgentGlobals.MaxMessagesPerTask,
                MaxDegreeOfParallelism = ParallelismLevel.NoParallelism,
                NameFormat = "AgentDispatcher-InitializeActionBlock: Id={1}",
                TaskScheduler = mSchedulerPair.ExclusiveScheduler
            };

            return new ActionBlock<Unit>(unit =>
            {
                if (initializeAction != null)
                    initializeAction();
            }, actionBlockOptions);
        }

        private HandlerEntry[] _BuildHandlerEntries(HandlerInfo[] handlerInfos, Object target)
        {
            var handlerEntries = new HandlerEntry[handlerInfos.Length];

            for (Int32 i = 0; i < handlerInfos.Length; ++i)
            {
                var actionBlock = _BuildActionBlock(handlerInfos[i], target);
                handlerEntries[i] = new HandlerEntry(handlerInfos[i].MessageType, actionBlock);
            }

            return handlerEntries;
        }

        private ActionBlock<Message> _BuildActionBlock(HandlerInfo handlerInfo, Object target)
        {
            // Capacity, per-task batching and the shared cancellation token are the same for every
            // handler; only parallelism and scheduler come from the handler's HandlerInfo.
            var actionBlockOptions = new ExecutionDataflowBlockOptions()
            {
                BoundedCapacity = AgentGlobals.BoundedCapacity,
                MaxMessagesPerTask = AgentGlobals.MaxMessagesPerTask,
                MaxDegreeOfParallelism = handlerInfo.ParallelismLevel,
                NameFormat = "AgentDispatcher-ActionBlock: Id={1}",
                CancellationToken = mCancellationTokenSource.Token,
                TaskScheduler = _GetScheduler(handlerInfo.ExecutionMode)
            };

            // The handler delegate is bound to target here, once per handler, and then reused for
            // every message the block receives.
            var agentHandler = handlerInfo.CreateHandler(target);
            var action = new Action<Message>(agentHandler.Invoke);

            return new ActionBlock<Message>(action, actionBlockOptions);
        }

        private TaskScheduler _GetScheduler(ExecutionMode executionMode)
        {
            switch (executionMode)
            {
                // Independent handlers use the default scheduler, outside the pair, so the pair's
                // maximum concurrency does not limit them and exclusive work does not hold them
                // back. Unknown modes fall back to the same choice.
                case ExecutionMode.Independent:
                    return TaskScheduler.Default;
                case ExecutionMode.Concurrent:
                    return mSchedulerPair.ConcurrentScheduler;
                case ExecutionMode.Exclusive:
                    return mSchedulerPair.ExclusiveScheduler;
                default:
                    return TaskScheduler.Default;
            }
        }

        /// <summary>
        /// Pairs a handler's message type with its block. Match uses IsInstanceOfType, so a handler
        /// declared for a base type also receives derived messages, and a null message never
        /// matches.
        /// </summary>
        private struct HandlerEntry
        {
            public HandlerEntry(Type type, ActionBlock<Message> actionBlock)
            {
                mType = type;
                mActionBlock = actionBlock;
            }

            public Boolean Match(Message message)
            {
                return mType.IsInstanceOfType(message);
            }

            public void Post(Message message)
            {
                mActionBlock.Post(message);
            }

            public Task Complete()
            {
                mActionBlock.Complete();
                return mActionBlock.Completion;
            }

            private readonly Type mType;
            private readonly ActionBlock<Message> mActionBlock;
        }

        private readonly ConcurrentExclusiveSchedulerPair mSchedulerPair;
        private readonly CancellationTokenSource mCancellationTokenSource = new CancellationTokenSource();
        private readonly HandlerEntry[] mHandlerEntries;
        private readonly ActionBlock<Unit> mInitializeActionBlock;

        private readonly Object mSyncIsInitialized = new Object();
        /// <summary>
        /// Written under mSyncIsInitialized but read without it in Post and _Initialize; volatile
        /// makes those unlocked reads see the latest write.
        /// </summary>
        private volatile Boolean mIsInitialized = false;
    }



    /// <summary>
    /// Static, process-wide callbacks read by MessageHandler and InformationHandler after each
    /// handler call. Each reader copies the field to a local before the null check, so a concurrent
    /// Reset cannot turn a checked hook into a null call.
    /// </summary>
    internal static class AgentDispatcherHooks
    {
        public static volatile Action<Message> MessageHandlerCompleted = null;
        public static volatile Action<Message, Exception> MessageHandlerFailed = null;

        public static volatile Action<Message> InformationHandlerCompleted = null;
        public static volatile Action<Message, Exception> InformationHandlerFailed = null;

        public static void Reset()
        {
            MessageHandlerCompleted = null;
            MessageHandlerFailed = null;

            InformationHandlerCompleted = null;
            InformationHandlerFailed = null;
        }
    }
}
