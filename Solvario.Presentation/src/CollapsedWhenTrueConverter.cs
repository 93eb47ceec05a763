namespace Solvario.Presentation {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// Converts an object to a <see cref="Visibility"/> value thus:
	/// <para>- True = <see cref="Visibility.Collapsed"/>.</para>
	/// <para>- False = <see cref="Visibility.Visible"/>.</para>
	/// </summary>
	[ValueConversion(typeof(bool), typeof(Visibility))]
	public sealed class CollapsedWhenTrueConverter : MarkupExtensionValueConverter<CollapsedWhenTrueConverter, bool, Visibility> {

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

			// Collapsed removes the element from layout, so neighbours move into the gap when the
			// value is true.
			return value ? Visibility.Collapsed : Visibility.Visible;
		}

		/// <summary>
		/// Called to convert a value back.
		/// </summary>
		/// <param name="value">The value to convert back.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="parameter">The optional parameter.</param>
		/// <param name="culture">The target culture.</param>
		/// <returns>The converted back value.</returns>
		protected override object OnConvertBack(Visibility value, Type targetType, object parameter, CultureInfo culture) {

			// Anything other than Visible maps back to true. Hidden and Collapsed both yield true,
			// so a Hidden target round-trips as Collapsed.
			return (value != Visibility.Visible);
		}

		#endregion
	}
}
