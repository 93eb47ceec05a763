namespace Solvario.Presentation {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Markup;

	/// <summary>
	/// ContentProperty lets items written as XAML child elements be added straight into Values.
	/// </summary>
	[ContentProperty("Values")]
	[ValueConversion(typeof(int), typeof(object))]
	public sealed class IndexToObjectConverter : ValueConverter<int, object> {

		#region Constructors

		public IndexToObjectConverter() {

			// Initialize members.
			Values = new List<object>();
			DefaultValue = DependencyProperty.UnsetValue;
			// DefaultIndex is typed object so it can hold UnsetValue rather than having to be an
			// int.
			DefaultIndex = DependencyProperty.UnsetValue;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The setter allows Values to be replaced or set to null, which both conversion directions
		/// guard against.
		/// </summary>
		public List<object> Values {
			get;
			set;
		}

		public object DefaultValue {
			get;
			set;
		}

		public object DefaultIndex {
			get;
			set;
		}

		#endregion

		#region Methods

		/// <param name="value">The value to convert.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="parameter">The optional parameter.</param>
		/// <param name="culture">The target culture.</param>
		/// <returns>The converted value.</returns>
		protected override object OnConvert(int value, Type targetType, object parameter, CultureInfo culture) {

			// Guard...
			if (Values == null) {
				// A null list is treated like an empty one.
				return DefaultValue;
			}

			// Guard values bounds...
			if (value < 0 || value >= Values.Count) {
				// Indices outside the list yield DefaultValue. For example, with three items, -1
				// and 3 both yield DefaultValue, while 0 to 2 select an item.
				return DefaultValue;
			}

			// We are done...
			return Values[value];
		}

		/// <summary>
		/// Called to convert a value back.
		/// </summary>
		/// <param name="value">The value to convert back.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="parameter">The optional parameter.</param>
		/// <param name="culture">The target culture.</param>
		/// <returns>The converted back value.</returns>
		protected override object OnConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {

			// Guard...
			if (Values == null) {
				// With no list there is nothing to match, so DefaultIndex is returned.
				return DefaultIndex;
			}

			// The search is linear, and the first match wins. For example, with ["A", "B", "A"],
			// converting "A" back yields 0, never 2.
			for (int i = 0; i < Values.Count; i++) {

				// Try to match value...
				if (Object.Equals(Values[i], value)) {

					// We are done...
					return i;
				}
			}

			// Return the default index value...
			return DefaultIndex;
		}

		#endregion
	}
}
