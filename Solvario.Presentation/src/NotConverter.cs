namespace Solvario.Presentation {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// Converts <c>true</c> to <c>false</c> and vice versa.
	/// </summary>
	[ValueConversion(typeof(bool), typeof(bool))]
	public sealed class NotConverter : MarkupExtensionValueConverter<NotConverter, bool, bool> {

		#region Methods
		/// <summary>
		/// Called to convert a value.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="parameter">The optional parameter.</param>
		/// <param name="culture">The target culture.</param>
		/// <returns>The converted value.</returns>
		protected override object OnConvert(bool value, Type targetType, object parameter, CultureInfo culture) {

			// The parameter is a non-nullable bool, so a null binding value has to be dealt with
			// before this method is reached.
			return !value;
		}

		/// <summary>
		/// Called to convert a value back.
		/// </summary>
		/// <param name="value">The value to convert back.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="parameter">The optional parameter.</param>
		/// <param name="culture">The target culture.</param>
		/// <returns>The converted back value.</returns>
		protected override object OnConvertBack(bool value, Type targetType, object parameter, CultureInfo culture) {

			// Negating in both directions makes a two-way binding round-trip: true becomes false
			// on the way out and true again on the way back.
			return !value;
		}

		#endregion
	}
}
