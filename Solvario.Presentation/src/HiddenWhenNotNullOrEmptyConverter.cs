namespace Solvario.Presentation {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// Converts an object to a <see cref="Visibility"/> value thus:
	/// <para>- Not <c>null</c> or empty = <see cref="Visibility.Hidden"/>.</para>
	/// <para>- <c>null</c> or empty = <see cref="Visibility.Visible"/>.</para>
	/// </summary>
	[ValueConversion(typeof(string), typeof(Visibility))]
	public sealed class HiddenWhenNotNullOrEmptyConverter : MarkupExtensionValueConverter<HiddenWhenNotNullOrEmptyConverter, string, Visibility> {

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

			// Whitespace is not treated as empty. For example, "" and null show the element, while
			// " " hides it and keeps its layout space reserved.
			return String.IsNullOrEmpty(value) ? Visibility.Visible : Visibility.Hidden;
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
