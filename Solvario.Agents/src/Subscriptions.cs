/*
 * Keeps subscribers in a list that is replaced, never changed in place: subscribing and removing
 * build a new list under a lock and swap it in, while publishing reads the current list without
 * the lock. Each subscription wraps its typed callback in a filter on the message's type and
 * removes itself from its owner when disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Solvario.Agents
{
    /// <summary>
    /// The subscribers of an agent or of the message bus. Publish walks a copy of the list, so a
    /// subscriber may subscribe or unsubscribe from its callback.
    /// </summary>
    internal sealed class Subscriptions
    {
        public IDisposable Subscribe<TMessage>(Action<TMessage> callback) where TMessage : Message
        {
            Verify.NotNull(callback, "callback");

            var subscription = new Subscription(this, message =>
            {
                // The as cast drops messages of other types; for example, a subscriber for
                // Information skips an Operation, while one for Message receives everything.
                var typedMessage = message as TMessage;
                if (typedMessage != null)
                    callback(typedMessage);
            });

            var lockTaken = false;
            try
            {
                Monitor.Enter(mSyncSubscriptions, ref lockTaken);
                // Copying before adding leaves unchanged any list that a running Publish is
                // walking; the volatile write makes the new list visible to other threads.
                mSubscriptions = new List<Subscription>(mSubscriptions) { subscription };
            }
            finally
            {
                if (lockTaken == true)
                    Monitor.Exit(mSyncSubscriptions);
            }

            return subscription;
        }

        public void Publish(Message message)
        {
            // The field is read once, so a subscription added or removed during the loop takes
            // effect from the next Publish; a callback that throws stops the callbacks after it.
            foreach (var subscription in mSubscriptions)
                subscription.Callback(message);
        }

        private void _Remove(Subscription subscription)
        {
            var lockTaken = false;
            try
            {
                Monitor.Enter(mSyncSubscriptions, ref lockTaken);

                var subscriptions = new List<Subscription>(mSubscriptions);
                // Remove drops the entry that is this same subscription object and does nothing if
                // it is already gone, so disposing twice leaves the list as it was.
                subscriptions.Remove(subscription);
                mSubscriptions = subscriptions;
            }
            finally
            {
                if (lockTaken == true)
                    Monitor.Exit(mSyncSubscriptions);
            }
        }

        private sealed class Subscription : IDisposable
        {
            public Subscription(Subscriptions owner, Action<Message> callback)
            {
                mOwner = owner;
                Callback = callback;
            }

            public Action<Message> Callback { get; private set; }

            public void Dispose()
            {
                mOwner._Remove(this);
            }

            private readonly Subscriptions mOwner;
        }

        private readonly Object mSyncSubscriptions = new Object();
        private volatile List<Subscription> mSubscriptions = new List<Subscription>();
    }
}
