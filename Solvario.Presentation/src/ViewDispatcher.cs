namespace Solvario.Presentation {
	using System;
	using System.Linq;

	/// <summary>
	/// Provides support for dispatching <see cref="ViewAction"/>s to methods of a controller. Cannot be inherited.
	/// </summary>
	/// <remarks>
	/// <para>
	/// An instance of this class is bound to a specific collection of handler
	/// entries. Each handler entry is composed of a <see cref="ViewAction"/>
	/// type and a <see cref="IHandler"/> object that is associated with a
	/// specific instance method. In addition to that an <see cref="Object"/>
	/// object is provided on which the instance method is to be executed.
	/// </para>
	/// <para>
	/// The <see cref="Invoke"/> member attempts to dispatch a given
	/// <see cref="ViewAction"/> object to any of the handler methods. This
	/// works by first mapping the concrete type of the given view-action
	/// object onto a set of candidate handler entries. All candidates are
	/// then executed until one of them returns <c>true</c>.
	/// </para>
	/// </remarks>
	/// <threadsafety static="false"/>
	internal sealed class ViewDispatcher {

		/// <summary>
		/// The entries are built once in the constructor and never change, all bound to the same
		/// target.
		/// </summary>
		private readonly HandlerEntry[] mHandlerEntries;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewDispatcher"/> class.
		/// </summary>
		/// <param name="handlerInfos">An array of <see cref="HandlerInfo"/> objects
		/// representing an array of handler methods.</param>
		/// <param name="target">The object that is associated with the methods
		/// specified by the <paramref name="handlerInfos"/> argument.</param>
		public ViewDispatcher(HandlerInfo[] handlerInfos, object target) {

			// Verify arguments...
			Verify.NotNull(handlerInfos, "handlerInfos", null);
			// The target is rejected if null, because every handler delegate is bound to it.
			Verify.NotNull(target, "target", null);

			// Handlers are created eagerly. A method that cannot be bound therefore fails here at
			// construction rather than at the first dispatch.
			mHandlerEntries = _BuildHandlerEntries(handlerInfos, target);
		}

		#endregion

		#region Methods
		/// <summary>
		/// Attempts to dispatch a view-action.
		/// </summary>
		/// <param name="viewAction">The <see cref="ViewAction"/> object to dispatch.</param>
		/// <returns><c>true</c> whether the view-action has been dispatched successfully,
		/// otherwise <c>false</c>.</returns>
		/// <remarks>
		/// The handler entries are examined in the same order as they have been passed to the
		/// object's constructor. If a handler method returns <c>false</c> the next eligible
		/// handler method in line gets executed until one of the methods returns <c>true</c>.
		/// </remarks>
		public bool Invoke(ViewAction viewAction) {

			// Guard...
			if (viewAction == null) {
				// A null action returns false without touching any handler, the same result as an
				// action nobody handled.
				return false;
			}

			// Get all candidates giving us a chance to meet at least one 'true' response.
			// The candidates are being selected by traversing the handlers list in order
			// the handlers have been passed to the dispatcher.
			var entries = mHandlerEntries;
			// Entries are tried in constructor order, and precedence comes from that order, not
			// from how specific the type is. For example, with handlers for ViewAction and then
			// for a derived action, a derived action goes first to the ViewAction handler. If that
			// handler returns true, the second never runs.
			for (int i = 0; i < entries.Length; i++) {

				// Each HandlerEntry is a struct, so this copies its two references, which is
				// cheap.
				var thisEntry = entries[i];

				// Ask whether the handler matches the action.
				if (thisEntry.Match(viewAction)) {

					// Invoke can be called successfully if the handler is active.
					bool succeeded = thisEntry.Invoke(viewAction);

					// We are done with the incoming action if the succeeded
					// variable has been set to true...
					if (succeeded) {
						// The first handler to return true ends the dispatch, and later matching
						// handlers are skipped. A handler that throws counts as false.
						return true;
					}
				}
			}

			// Looks lika noone wants to process this action...
			return false;
		}

		// Helps to build entries from handler infos...
		private HandlerEntry[] _BuildHandlerEntries(HandlerInfo[] handlerInfos, object target) {

			// Initialize the array of handler entries...
			var entries = new HandlerEntry[handlerInfos.Length];
			// The entries keep the order and count of handlerInfos. An empty array gives a
			// dispatcher that always returns false.
			for (int i = 0; i < handlerInfos.Length; i++) {

				// Create a new handler entry...
				entries[i] = new HandlerEntry(handlerInfos[i].ViewActionType, handlerInfos[i].CreateHandler(target));
			}

			// Done...
			return entries;
		}

		#endregion

		/// <summary>
		/// Represents an action handler entry.
		/// </summary>
		private struct HandlerEntry {

			/// <summary>
			/// The fields are readonly and set once, so an entry never changes its type or handler
			/// after construction.
			/// </summary>
			private readonly Type mType;
			private readonly IHandler mHandler;

			/// <summary>
			/// Initializes a new instance of the <see cref="HandlerEntry"/> structure.
			/// </summary>
			/// <param name="type">The concrete type the handler is associated with.</param>
			/// <param name="handler">The handler implementation being encapsulated.</param>
			public HandlerEntry(Type type, IHandler handler) {

				mType = type;
				mHandler = handler;
			}

			/// <summary>
			/// Determines whether the handler is associated with an instance
			/// of a given <see cref="ViewAction"/>.
			/// </summary>
			/// <param name="viewAction">The instance to check.</param>
			/// <returns><c>true</c> if the handler is associated with the instance,
			/// otherwise <c>false</c>.</returns>
			public bool Match(ViewAction viewAction) {
				// IsInstanceOfType is true for the exact type and for any subclass.
				return mType.IsInstanceOfType(viewAction);
			}

			/// <summary>
			/// Executes the handler.
			/// </summary>
			/// <param name="viewAction">The <see cref="ViewAction"/> the dispatch attempt
			/// that caused the handler to get executed is associated with.</param>
			/// <returns><c>true</c> if the handler could be executed, otherwise <c>false</c>.</returns>
			public bool Invoke(ViewAction viewAction) {

				// Delegate invocation to handler...
				return mHandler.Invoke(viewAction);
			}
		}
	}
}
