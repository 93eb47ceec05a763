namespace Solvario.Presentation {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// Converts an object to a <see cref="Visibility"/> value thus:
	/// <para>- <c>null</c> = <see cref="Visibility.Collapsed"/>.</para>
	/// <para>- Not <c>null</c> = <see cref="Visibility.Visible"/>.</para>
	/// </summary>
	[ValueConversion(typeof(object), typeof(Visibility))]
	public sealed class CollapsedWhenNullConverter : MarkupExtensionValueConverter<CollapsedWhenNullConverter, object, Visibility> {

		#region Methods
		/// <summary>
		/// Called to convert a value.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="parameter">The optional parameter.</param>
		/// <param name="culture">The target culture.</param>
		/// <returns>The converted value.</returns>
		protected override object OnConvert(object value, Type targetType, object parameter, CultureInfo culture) {

			// Any non-null instance shows the element, including UnsetValue and an empty string.
			// Only null collapses it, removing it from layout.
			return (value == null) ? Visibility.Collapsed : Visibility.Visible;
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

			// Visibility does not identify which object produced it, so UnsetValue reports that no
			// value was produced. Overriding ConvertBack directly skips any casting of the
			// incoming value.
			return DependencyProperty.UnsetValue;
		}

		#endregion
	}
}
