namespace Solvario.Presentation {
	using System;

	/// <summary>
	/// Provides a default implementation of the <see cref="IHandler"/> interface.
	/// </summary>
	/// <remarks>
	/// An instance of this class encapsulates a delegate object. When the
	/// object's <see cref="IHandler.Invoke(ViewAction)"/> member is called,
	/// the encapsulated delegated is executed. If the delegate's execution
	/// causes an exception to be thrown, <c>false</c> is returned.
	/// </remarks>
	internal sealed class ViewActionHandler<TViewAction> : IHandler
		where TViewAction : ViewAction {

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewActionHandler{TViewAction}"/> class.
		/// </summary>
		/// <param name="func">The delegate to be encapsulated by the new
		/// instance.</param>
		public ViewActionHandler(Func<TViewAction, bool> func) {

			// The delegate is required, since Invoke calls it without any further check.
			Verify.NotNull(func, "func", null);
			this.Func = func;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the encapsulated delegate object.
		/// </summary>
		/// <value>The encapsulated delegate object.</value>
		public Func<TViewAction, bool> Func {
			get;
			private set;
		}

		#endregion

		#region IHandler Members

		/// <summary>
		/// Executes the encapsulating delegate.
		/// </summary>
		/// <param name="viewAction">The argument to pass to the delegate's execution.</param>
		/// <returns>A value indicating whether the delegate has been executed successfully.</returns>
		bool IHandler.Invoke(ViewAction viewAction) {

			// The as cast yields null instead of throwing for a mismatched action. When called
			// through the dispatcher, the type was already matched, so it is never null there.
			var typedInstance = viewAction as TViewAction;

			try {
				return this.Func(typedInstance);
			}
			catch (Exception) {
				// Any exception thrown by the handler counts as "not handled" and is not rethrown.
				// The dispatcher then moves on to the next matching handler.
				return false;
			}
		}

		#endregion
	}
}
