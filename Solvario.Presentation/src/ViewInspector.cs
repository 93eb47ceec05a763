namespace Solvario.Presentation {
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	/// <summary>
	/// Finds the view-action handler methods of a view type. Cannot be inherited.
	/// </summary>
	internal static class ViewInspector {

		#region Fields

		private static readonly HandlerInspector sInspector = new ViewActionHandlerInspector();

		/// <summary>
		/// Inspection by reflection happens once per view type for the lifetime of the process.
		/// </summary>
		private static readonly ConcurrentDictionary<Type, HandlerInfo[]> sCache = new ConcurrentDictionary<Type, HandlerInfo[]>();

		#endregion

		#region Methods

		/// <summary>
		/// Returns the handler methods of a type, those of the most derived type first.
		/// </summary>
		/// <param name="viewType">The type to inspect.</param>
		/// <returns>The handlers of the type and of its base types.</returns>
		/// <exception cref="ArgumentNullException">
		/// * - the <paramref name="viewType"/> argument is <c>null</c>.
		/// </exception>
		public static HandlerInfo[] Inspect(Type viewType) {

			Verify.NotNull(viewType, "viewType", null);
			return sCache.GetOrAdd(viewType, type => _EnumerateHandlerInfos(type).ToArray());
		}

		/// <summary>
		/// Walks up the base types with declared-only methods, public and not, so the private
		/// handlers of a base class such as ViewWindow are found once each.
		/// </summary>
		private static IEnumerable<HandlerInfo> _EnumerateHandlerInfos(Type type) {

			var bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;

			for (; type != null; type = type.BaseType) {
				foreach (var method in type.GetMethods(bindingFlags)) {
					// Abstract declarations are left to the override on a derived type.
					if (method.IsAbstract) {
						continue;
					}

					var handlerInfo = sInspector.Inspect(method);
					if (handlerInfo != null) {
						yield return handlerInfo;
					}
				}
			}
		}

		#endregion
	}
}
