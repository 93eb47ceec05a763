namespace Solvario.Presentation {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// Converts a value to <c>true</c>, if it is not considered <c>null</c>.
	/// </summary>
	[ValueConversion(typeof(object), typeof(bool))]
	public sealed class IsNotNullConverter : MarkupExtensionValueConverter<IsNotNullConverter, object, bool> {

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

			// Only a null reference yields false. DependencyProperty.UnsetValue and other
			// placeholder objects are real instances, so they yield true.
			return (value != null);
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

			// A bool cannot be turned back into the original object. Returning UnsetValue tells
			// the binding engine that no value was produced. ConvertBack itself is overridden, so
			// the incoming value is never cast.
			return DependencyProperty.UnsetValue;
		}

		#endregion
	}
}
