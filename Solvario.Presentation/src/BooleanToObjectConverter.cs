namespace Solvario.Presentation {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// The declared target type is object because the output is whatever TrueValue or FalseValue
	/// holds.
	/// </summary>
	[ValueConversion(typeof(bool), typeof(object))]
	public sealed class BooleanToObjectConverter : ValueConverter<bool, object> {

		#region Constructors

		public BooleanToObjectConverter() {

			// Until TrueValue and FalseValue are set, for example from XAML, the converter passes
			// true and false through unchanged.
			TrueValue = true;
			FalseValue = false;
			DefaultValue = DependencyProperty.UnsetValue;
		}

		#endregion

		#region Properties

		public object TrueValue {
			get;
			set;
		}

		public object FalseValue {
			get;
			set;
		}

		/// <summary>
		/// DefaultValue is only used when converting back a value that matches neither TrueValue
		/// nor FalseValue.
		/// </summary>
		public object DefaultValue {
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
		protected override object OnConvert(bool value, Type targetType, object parameter, CultureInfo culture) {

			// Either value may be null, in which case the binding receives null.
			return value ? TrueValue : FalseValue;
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

			// Match converted value with TrueValue or FalseValue...
			if (Object.Equals(value, TrueValue)) {
				// TrueValue is tested first, so if both values are equal, converting back always
				// yields true. Object.Equals also matches when both sides are null.
				return true;
			}

			if (Object.Equals(value, FalseValue)) {
				return false;
			}

			// Ooops...
			return DefaultValue;
		}

		#endregion
	}
}
