namespace Solvario.Presentation {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	/// <summary>
	/// Provides a standard implementation of a value-converter that can be used within XAML bindings.
	/// </summary>
	/// <typeparam name="TFrom">The type to convert from.</typeparam>
	/// <typeparam name="TTo">The type to convert to.</typeparam>
	/// <typeparam name="TParameter">The type of the optional converter parameter.</typeparam>
	public abstract class ValueConverter<TFrom, TTo, TParameter> : IValueConverter {

		#region Methods

		/// <summary>
		/// Called to convert a value to a target type.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="parameter">The optional parameter.</param>
		/// <param name="culture">The target culture.</param>
		/// <returns>The converted value.</returns>
		public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

			// This flag separates a failed cast, which hands the input back, from a failure inside
			// OnConvert, which is rethrown.
			bool statementExecuted = false;

			try {

				// Execute conversion.
				var actualValue = (TFrom)value;
				// With TParameter as object this cast cannot fail. For a value-type TParameter, a
				// null parameter throws. Likewise, if TFrom is bool, a null value throws
				// NullReferenceException and a string "true" throws InvalidCastException. In both
				// cases the original value is returned unconverted.
				var actualParameter = (TParameter)parameter;
				statementExecuted = true;
				return OnConvert(actualValue, targetType, actualParameter, culture);
			}
			catch (Exception) {
				if (!statementExecuted) {
					// A mismatched input is passed through unchanged instead of throwing into the
					// binding engine.
					return value;
				}
				// Exceptions from OnConvert are rethrown with their original stack trace, so real
				// conversion faults stay visible.
				throw;
			}
		}

		/// <summary>
		/// Called to convert a value back to its originating type.
		/// </summary>
		/// <param name="value">The value to convert back.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="parameter">The optional parameter.</param>
		/// <param name="culture">The target culture.</param>
		/// <returns>The converted back value.</returns>
		public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {

			// The same rules apply as in Convert, except that the value is cast to TTo instead of
			// TFrom.
			bool statementExecuted = false;

			try {

				// Execute conversion.
				var actualValue = (TTo)value;
				var actualParameter = (TParameter)parameter;
				statementExecuted = true;
				return OnConvertBack(actualValue, targetType, actualParameter, culture);
			}
			catch (Exception) {
				if (!statementExecuted) {
					return value;
				}
				throw;
			}
		}

		/// <summary>
		/// Called to convert a value.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="parameter">The optional parameter.</param>
		/// <param name="culture">The target culture.</param>
		/// <returns>The converted value.</returns>
		/// <remarks>
		/// The default implementation returns <see cref="DependencyProperty.UnsetValue"/>.
		/// </remarks>
		protected virtual object OnConvert(TFrom value, Type targetType, TParameter parameter, CultureInfo culture) {

			// A subclass that does not override this produces no value in the forward direction.
			return DependencyProperty.UnsetValue;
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
		protected virtual object OnConvertBack(TTo value, Type targetType, TParameter parameter, CultureInfo culture) {

			return DependencyProperty.UnsetValue;
		}

		#endregion
	}
}
