namespace Solvario.Presentation {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Markup;

	/// <summary>
	/// Provides a standard implementation of a <see cref="MarkupExtension"/>-decorated
	/// value-converter that can be used within XAML bindings.
	/// </summary>
	/// <remarks>
	/// Convert and ConvertBack follow the rules of <see cref="ValueConverter{TFrom, TTo, TParameter}"/>,
	/// which they hand on to, so a markup-extension converter and a resource converter treat their
	/// input alike.
	/// </remarks>
	/// <typeparam name="TThis">The type of the class providing the actual implementation for this API.</typeparam>
	/// <typeparam name="TFrom">The type to convert from.</typeparam>
	/// <typeparam name="TTo">The type to convert to.</typeparam>
	/// <typeparam name="TParameter">The type of the optional converter parameter.</typeparam>
	public abstract class MarkupExtensionValueConverter<TThis, TFrom, TTo, TParameter> : MarkupExtension, IValueConverter
		where TThis : class, new() {

		#region Fields

		/// <summary>
		/// Every use of the extension in XAML gets this one instance; the converters hold no state.
		/// </summary>
		private static readonly Lazy<TThis> sInstance = new Lazy<TThis>(() => new TThis());

		private readonly Rules mRules;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="MarkupExtensionValueConverter{TThis, TFrom, TTo, TParameter}"/> class
		/// with the rules that its conversions are handed on to.
		/// </summary>
		protected MarkupExtensionValueConverter() {

			this.mRules = new Rules(this);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the shared converter instance.
		/// </summary>
		/// <param name="serviceProvider">Not used.</param>
		/// <returns>The shared <typeparamref name="TThis"/> instance.</returns>
		public override object ProvideValue(IServiceProvider serviceProvider) {

			return sInstance.Value;
		}

		/// <summary>
		/// Called to convert a value to a target type.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="parameter">The optional parameter.</param>
		/// <param name="culture">The target culture.</param>
		/// <returns>The converted value.</returns>
		public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

			return this.mRules.Convert(value, targetType, parameter, culture);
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

			return this.mRules.ConvertBack(value, targetType, parameter, culture);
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
		/// The default implementation returns <see cref="DependencyProperty.UnsetValue"/>.
		/// </remarks>
		protected virtual object OnConvertBack(TTo value, Type targetType, TParameter parameter, CultureInfo culture) {

			return DependencyProperty.UnsetValue;
		}

		#endregion

		/// <summary>
		/// Applies the casting rules of <see cref="ValueConverter{TFrom, TTo, TParameter}"/> and
		/// calls back into the owner's OnConvert and OnConvertBack.
		/// </summary>
		private sealed class Rules : ValueConverter<TFrom, TTo, TParameter> {

			private readonly MarkupExtensionValueConverter<TThis, TFrom, TTo, TParameter> mOwner;

			public Rules(MarkupExtensionValueConverter<TThis, TFrom, TTo, TParameter> owner) {

				this.mOwner = owner;
			}

			protected override object OnConvert(TFrom value, Type targetType, TParameter parameter, CultureInfo culture) {

				return this.mOwner.OnConvert(value, targetType, parameter, culture);
			}

			protected override object OnConvertBack(TTo value, Type targetType, TParameter parameter, CultureInfo culture) {

				return this.mOwner.OnConvertBack(value, targetType, parameter, culture);
			}
		}
	}
}
