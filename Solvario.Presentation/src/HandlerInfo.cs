namespace Solvario.Presentation {
	using System;
	using System.Reflection;

	/// <summary>
	/// Provides a set of methods and properties that is used by the <see cref="ViewDispatcher"/>
	/// when it comes to dispatching <see cref="ViewAction"/>s to a controller instance.
	/// </summary>
	internal abstract class HandlerInfo {

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="HandlerInfo"/> class.
		/// </summary>
		/// <param name="methodInfo">A methods that provides a handler.</param>
		/// <param name="parameterInfo">A <see cref="ParameterInfo"/> object
		/// that is associated with the handler method.</param>
		/// <exception cref="ArgumentNullException">
		/// * - the <paramref name="methodInfo"/> argument is <c>null</c>.
		/// * - the <paramref name="parameterInfo"/> argument is <c>null</c>.
		/// </exception>
		protected HandlerInfo(MethodInfo methodInfo, ParameterInfo parameterInfo) {

			// Both are required up front, so ViewActionType and handler creation can never meet a
			// null later.
			Verify.NotNull(methodInfo, "methodInfo", null);
			Verify.NotNull(parameterInfo, "parameterInfo", null);
			this.MethodInfo = methodInfo;
			this.ParameterInfo = parameterInfo;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the handler method.
		/// </summary>
		/// <value>A <see cref="MethodInfo"/> object providing the handler method.</value>
		public MethodInfo MethodInfo {
			get;
			// The setter is private and only used by the constructor, so the method is fixed for
			// the object's lifetime.
			private set;
		}

		/// <summary>
		/// Gets the parameter of the associated method.
		/// </summary>
		/// <value>A <see cref="ParameterInfo"/> object that is associated with
		/// <see cref="MethodInfo"/> property.</value>
		public ParameterInfo ParameterInfo {
			get;
			private set;
		}

		/// <summary>
		/// Gets the type of the handled view-action.
		/// </summary>
		/// <value>A <see cref="Type"/> object representing the type of the
		/// view-action that is to be handled.</value>
		public Type ViewActionType {
			// This is the declared parameter type. The dispatcher matches by instance type, so a
			// handler declared for a base action type also receives every derived action.
			get { return this.ParameterInfo.ParameterType; }
		}

		#endregion

		#region Methods
		/// <summary>
		/// Creates a new <see cref="IHandler"/> object that can be used to
		/// execute the handler method.
		/// </summary>
		/// <param name="target">The object that is associated with the handler method.</param>
		/// <returns>A <see cref="IHandler"/> object representing the handler.</returns>
		/// <exception cref="ArgumentNullException">
		/// * - the <paramref name="target"/> argument is <c>null</c>.
		/// </exception>
		public IHandler CreateHandler(object target) {

			// Each call builds a new handler bound to the given target. One HandlerInfo can
			// therefore serve any number of controller instances of the same type.
			return this.OnCreateHandler(target);
		}

		/// <summary>
		/// When overridden in a derived class, this method returns an
		/// <see cref="IHandler"/> object that can be used to execute the
		/// handler method at runtime.
		/// </summary>
		/// <param name="target">The object that is associated with the
		/// handler method.</param>
		/// <returns>A <see cref="IHandler"/> object representing the
		/// handler method.</returns>
		protected abstract IHandler OnCreateHandler(object target);

		#endregion
	}
}
