namespace Solvario.Presentation {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// Converts an object to a <see cref="Visibility"/> value thus:
	/// <para>- True = <see cref="Visibility.Visible"/>.</para>
	/// <para>- False = <see cref="Visibility.Hidden"/>.</para>
	/// </summary>
	[ValueConversion(typeof(bool), typeof(Visibility))]
	public sealed class HiddenWhenFalseConverter : MarkupExtensionValueConverter<HiddenWhenFalseConverter, bool, Visibility> {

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

			// Hidden keeps the element's layout space, so the surrounding layout does not shift
			// when the value is false.
			return value ? Visibility.Visible : Visibility.Hidden;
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

			// Only Visible maps back to true. Collapsed also yields false, so a Collapsed target
			// round-trips as Hidden.
			return value == Visibility.Visible;
		}

		#endregion
	}
}
