namespace Solvario.Presentation {
	using System;
	using System.Reflection;

	/// <summary>
	/// Marks an instance method as handling a specific <see cref="ViewAction"/>.
	/// Cannot be inherited.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This type of attribute can only be applied to instance methods that
	/// provide exactly one parameter that is derived from <see cref="ViewAction"/>.
	/// The method's return type must be <see cref="Boolean"/>.
	/// </para>
	/// </remarks>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class ViewActionHandlerAttribute : Attribute {

		#region Methods
		/// <summary>
		/// Determines whether an instance of the <see cref="ViewActionHandlerAttribute"/>
		/// class is applied to the specified method.
		/// </summary>
		/// <param name="methodInfo">The <see cref="MethodInfo"/> object to examine.</param>
		/// <returns><c>true</c> if the method is decorated with such an attribute,
		/// otherwise <c>false</c>.</returns>
		/// <exception cref="ArgumentNullException">
		/// * - the <paramref name="methodInfo"/> argument is <c>null</c>.
		/// </exception>
		public static bool IsDefined(MethodInfo methodInfo) {

			Verify.NotNull(methodInfo, "methodInfo", null);
			// Passing true for inherit means an override of a marked virtual method counts as
			// marked even without its own attribute.
			return IsDefined(methodInfo, typeof(ViewActionHandlerAttribute), true);
		}

		#endregion
	}
}
