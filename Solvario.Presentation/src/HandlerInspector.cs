namespace Solvario.Presentation {
	using System;
	using System.Diagnostics;
	using System.Globalization;
	using System.Reflection;

	/// <summary>
	/// Provides a set of methods and properties that is used by the <see cref="ViewDispatcher"/>
	/// when it comes to dispatching <see cref="ViewAction"/>s to a controller instance.
	/// </summary>
	internal abstract class HandlerInspector {

		#region Methods
		/// <summary>
		/// Verifies a given method for being a valid handler method that is to be
		/// dispatched to at runtime.
		/// </summary>
		/// <param name="methodInfo">The <see cref="MethodInfo"/> object to verify.</param>
		/// <returns>A <see cref="HandlerInfo"/> object representing the handler
		/// method if the verification succeeded, otherwise <c>null</c>.</returns>
		/// <exception cref="ArgumentNullException">
		/// * - the <paramref name="methodInfo"/> argument is <c>null</c>.
		/// </exception>
		public abstract HandlerInfo Inspect(MethodInfo methodInfo);

		/// <summary>
		/// Reports a invalid handler method candidate.
		/// </summary>
		/// <param name="methodInfo">The <see cref="MethodInfo"/> object that
		/// was being examined and was being marked as invalid.</param>
		/// <param name="message">A textual description of why the given
		/// method was found to be invalid.</param>
		protected void ReportInvalidHandler(MethodInfo methodInfo, string message) {
			var text = string.Format(CultureInfo.InvariantCulture,
				@"*** WARNING: Method '{0}' on type '{1}' is marked as view action handler, but does not comply with the requirements for view action handlers: {2}",
				methodInfo.Name, methodInfo.ReflectedType.FullName, message);
			Trace.TraceWarning(text);
		}

		/// <summary>
		/// Verifies a method for not being a generic one.
		/// </summary>
		/// <param name="methodInfo">The <see cref="MethodInfo"/> object to verify.</param>
		/// <returns><c>true</c> if the verification succeeded, otherwise <c>false</c>.</returns>
		/// <exception cref="ArgumentNullException">
		/// * - the <paramref name="methodInfo"/> argument is <c>null</c>.
		/// </exception>
		protected bool VerifyNotGeneric(MethodInfo methodInfo) {

			// Both an open generic definition and a constructed generic method are refused. A
			// method with type parameters cannot be bound to the fixed Func delegate type built
			// for dispatch.
			if (!(methodInfo.IsGenericMethod || methodInfo.IsGenericMethodDefinition)) {
				return true;
			}

			// Reporting does not throw. The candidate is simply left out, and the caller sees
			// false.
			this.ReportInvalidHandler(methodInfo, "Methods with generic type parameters are not allowed.");
			return false;
		}

		/// <summary>
		/// Verifies a method for declaring a single parameter.
		/// </summary>
		/// <param name="methodInfo">The <see cref="MethodInfo"/> object to verify.</param>
		/// <param name="parameters">An array of <see cref="ParameterInfo"/> objects
		/// that was was retrieved by executing the
		/// <see cref="MethodBase.GetParameters()"/> method on the <paramref name="methodInfo"/>
		/// argument.</param>
		/// <returns><c>true</c> if the verification succeeded, otherwise <c>false</c>.</returns>
		/// <exception cref="ArgumentNullException">
		/// * - the <paramref name="methodInfo"/> argument is <c>null</c>.
		/// * - the <paramref name="parameters"/> argument is <c>null</c>.
		/// </exception>
		protected bool VerifyParameterCount(
			MethodInfo methodInfo, ParameterInfo[] parameters) {

			// Exactly one parameter is required, because the handler is bound as Func of that
			// parameter type returning bool. Zero or two parameters could not be bound.
			if (parameters.Length == 1) {
				return true;
			}

			// Rejection is silent to the caller apart from the false result. No exception is
			// raised for a marked method with the wrong arity.
			this.ReportInvalidHandler(methodInfo, "Methods with less or more than one parameter are not allowed.");
			return false;
		}

		/// <summary>
		/// Verifies a method parameter for having a type that is derived from
		/// <see cref="ViewAction"/>.
		/// </summary>
		/// <param name="methodInfo">The <see cref="MethodInfo"/> object to verify.</param>
		/// <param name="parameter">The <see cref="ParameterInfo"/> object
		/// representing the method parameter to verify.</param>
		/// <returns><c>true</c> if the verification succeeded, otherwise <c>false</c>.</returns>
		/// <exception cref="ArgumentNullException">
		/// * - the <paramref name="methodInfo"/> argument is <c>null</c>.
		/// * - the <paramref name="parameter"/> argument is <c>null</c>.
		/// </exception>
		protected bool VerifyIsViewActionTypeParameter(
			MethodInfo methodInfo, ParameterInfo parameter) {

			// IsAssignableFrom accepts ViewAction itself as well as any derived type. A parameter
			// of type ViewAction therefore accepts every action.
			if (typeof(ViewAction).IsAssignableFrom(parameter.ParameterType)) {
				return true;
			}

			// A parameter of an unrelated type could never be matched by the dispatcher, so the
			// method is refused here instead.
			this.ReportInvalidHandler(methodInfo, "The method parameter type is not derived from 'Solvario.Presentation.ViewAction'.");
			return false;
		}

		/// <summary>
		/// Verifies a method for having the return type <see cref="Boolean"/>. 
		/// </summary>
		/// <param name="methodInfo">The <see cref="MethodInfo"/> object to verify.</param>
		/// <returns><c>true</c> if the verification succeeded, otherwise <c>false</c>.</returns>
		/// <exception cref="ArgumentNullException">
		/// * - the <paramref name="methodInfo"/> argument is <c>null</c>.
		/// </exception>
		protected bool VerifyBooleanReturnType(
			MethodInfo methodInfo) {

			// The return type must be exactly bool, so void and object are refused. The dispatcher
			// relies on the bool result to decide whether to stop or to try the next handler.
			if (methodInfo.ReturnType == typeof(bool)) {
				return true;
			}

			this.ReportInvalidHandler(methodInfo, "The method does not have a return type of 'System.Boolean'.");
			return false;
		}

		#endregion
	}
}
