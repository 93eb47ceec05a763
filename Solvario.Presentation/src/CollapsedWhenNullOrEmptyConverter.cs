namespace Solvario.Presentation {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// Converts an object to a <see cref="Visibility"/> value thus:
	/// <para>- <c>null</c> or empty = <see cref="Visibility.Collapsed"/>.</para>
	/// <para>- Not <c>null</c> or empty = <see cref="Visibility.Visible"/>.</para>
	/// </summary>
	[ValueConversion(typeof(string), typeof(Visibility))]
	public sealed class CollapsedWhenNullOrEmptyConverter : MarkupExtensionValueConverter<CollapsedWhenNullOrEmptyConverter, string, Visibility> {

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

			// Whitespace is not treated as empty. For example, null and "" collapse the element so
			// that it takes no layout space, while " " shows it.
			return String.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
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

			// Visibility does not identify which string produced it, so UnsetValue reports that no
			// value was produced. Overriding ConvertBack directly skips any casting of the
			// incoming value.
			return DependencyProperty.UnsetValue;
		}

		#endregion
	}
}
