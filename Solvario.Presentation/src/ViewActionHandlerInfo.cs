namespace Solvario.Presentation {
	using System;
	using System.Reflection;

	/// <summary>
	/// Provides a set of methods and properties that is used by the <see cref="ViewDispatcher"/>
	/// when it comes to dispatching <see cref="ViewAction"/>s to a controller instance.
	/// </summary>
	internal sealed class ViewActionHandlerInfo : HandlerInfo {

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewActionHandlerInfo"/> class.
		/// </summary>
		/// <param name="methodInfo">A methods that provides a handler.</param>
		/// <param name="parameterInfo">A <see cref="ParameterInfo"/> object
		/// that is associated with the handler method.</param>
		/// <exception cref="ArgumentNullException">
		/// * - the <paramref name="methodInfo"/> argument is <c>null</c>.
		/// * - the <paramref name="parameterInfo"/> argument is <c>null</c>.
		/// </exception>
		public ViewActionHandlerInfo(MethodInfo methodInfo, ParameterInfo parameterInfo)
			: base(methodInfo, parameterInfo) {

		}

		#endregion

		#region Methods
		/// <summary>
		/// Implements the method that returns an <see cref="IHandler"/>
		/// object that can be used to execute the method at runtime.
		/// </summary>
		/// <param name="target">The object that is associated with the
		/// handler method.</param>
		/// <returns>A <see cref="IHandler"/> object representing the
		/// handler method.</returns>
		protected override IHandler OnCreateHandler(object target) {

			// The action type is only known through reflection, so the delegate and handler types
			// below have to be built at runtime.
			var actionType = this.ViewActionType;

			// Build instance of generic Func<,> type.
			var genericFuncType = typeof(Func<,>);
			// For example, a parameter of type T gives Func<T, Boolean>, which matches the
			// one-parameter, bool-returning shape the inspector enforces.
			var concreteFuncType = genericFuncType.MakeGenericType(
				new Type[] {
					actionType,
					typeof(Boolean)
				});

			// This binds the instance method to target. It throws if target is not an instance of
			// the method's declaring type or if the signature does not fit the Func type.
			var delegateFunc = Delegate.CreateDelegate(
				concreteFuncType,
				target,
				this.MethodInfo);

			// Build instance of generic ViewActionHandler<> type.
			var genericHandlerType = typeof(ViewActionHandler<>);
			// The handler type is closed over the same action type, so its constructor accepts
			// exactly the delegate created above.
			var concreteHandlerType = genericHandlerType.MakeGenericType(
				new Type[] {
					actionType,
				});

			// Activator is used because the closed handler type is not known at compile time.
			return (IHandler)Activator.CreateInstance(
				concreteHandlerType, new object[] {
					delegateFunc,
				});
		}

		#endregion
	}
}
