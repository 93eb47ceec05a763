namespace Solvario.Presentation {
	using System;
	using System.Reflection;

	/// <summary>
	/// Provides a set of methods and properties that is used by the <see cref="ViewDispatcher"/>
	/// when it comes to dispatching <see cref="ViewAction"/>s to a controller instance. Cannot be inherited.
	/// </summary>
	internal sealed class ViewActionHandlerInspector : HandlerInspector {

		#region Methods
		/// <summary>
		/// Verifies a given method for being a valid view-action handler method
		/// that is to be dispatched to at runtime.
		/// </summary>
		/// <param name="methodInfo">The <see cref="MethodInfo"/> object to verify.</param>
		/// <returns>A <see cref="HandlerInfo"/> object representing the handler
		/// method if the verification succeeded, otherwise <c>null</c>.</returns>
		/// <exception cref="ArgumentNullException">
		/// * - the <paramref name="methodInfo"/> argument is <c>null</c>.
		/// </exception>
		public override HandlerInfo Inspect(MethodInfo methodInfo) {

			// Quit if the method is not decorated with the view-action handler attribute...
			if (!ViewActionHandlerAttribute.IsDefined(methodInfo)) {
				// Unmarked methods are ignored without any report. Only methods carrying the
				// attribute go through the checks.
				return null;
			}

			// Quit if the method is a generic one...
			if (!this.VerifyNotGeneric(methodInfo)) {
				return null;
			}

			// Quit if there is more or less than one parameter...
			var parameters = methodInfo.GetParameters();
			// The count is checked before parameters[0] is read, so a parameterless method cannot
			// cause an index error.
			if (!this.VerifyParameterCount(methodInfo, parameters)) {
				return null;
			}

			// Quit if the parameter is not derived from ViewAction...
			if (!this.VerifyIsViewActionTypeParameter(methodInfo, parameters[0])) {
				// The parameter type must derive from ViewAction, or the dispatcher could never
				// match it.
				return null;
			}

			// Quit if the method does not return a Boolean value...
			if (!this.VerifyBooleanReturnType(methodInfo)) {
				// Every failure yields null. A null entry passed on to ViewDispatcher would fail
				// while its handlers are built, so nulls must be left out first.
				return null;
			}

			// Success...
			return new ViewActionHandlerInfo(methodInfo, parameters[0]);
		}

		#endregion
	}
}
