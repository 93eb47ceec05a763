namespace Solvario.Presentation {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// Converts a <see cref="string"/> value to <c>true</c>, if it is considered
	/// <c>null</c> or empty.
	/// </summary>
	[ValueConversion(typeof(string), typeof(bool))]
	public sealed class IsNullOrEmptyConverter : MarkupExtensionValueConverter<IsNullOrEmptyConverter, string, bool> {

		#region Methods
		/// <summary>
		/// Called to convert a value.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="parameter">The optional parameter.</param>
		/// <param name="culture">The target culture.</param>
		/// <returns>The converted value.</returns>
		protected override object OnConvert(string value, Type targetType, object parameter, CultureInfo culture) {

			// Whitespace is not treated as empty. For example, null and "" yield true, while " "
			// yields false.
			return String.IsNullOrEmpty(value);
		}

		/// <summary>
		/// Called to convert a value back.
		/// </summary>
		/// <param name="value">The value to convert back.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="parameter">The optional parameter.</param>
		/// <param name="culture">The target culture.</param>
		/// <returns>The converted back value.</returns>
		/// <remarks>
		/// This function is not supposed to be called. The default implementation
		/// returns <see cref="DependencyProperty.UnsetValue"/>.
		/// </remarks>
		public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {

			// A bool result does not identify which string produced it, so UnsetValue reports that
			// no value was produced. Overriding ConvertBack directly skips any casting of the
			// incoming value.
			return DependencyProperty.UnsetValue;
		}

		#endregion
	}
}
