namespace Solvario.Presentation {
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Marks a member resp. a type as being associated with the custom properties category. Cannot be inherited.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class CustomPropertiesCategoryAttribute : CategoryAttribute {

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomPropertiesCategoryAttribute"/> class.
		/// </summary>
		public CustomPropertiesCategoryAttribute()
			: base(Designer.CustomPropertiesCategory) {

		}

		#endregion
	}
}
