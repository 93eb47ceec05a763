namespace Solvario.Presentation {
	/// <summary>
	/// Provides a standard implementation of a <see cref="System.Windows.Markup.MarkupExtension"/>-decorated
	/// value-converter that can be used within XAML bindings.
	/// </summary>
	/// <typeparam name="TThis">The type of the class providing the actual implementation for this API.</typeparam>
	/// <typeparam name="TFrom">The type to convert from.</typeparam>
	/// <typeparam name="TTo">The type to convert to.</typeparam>
	public abstract class MarkupExtensionValueConverter<TThis, TFrom, TTo> : MarkupExtensionValueConverter<TThis, TFrom, TTo, object>
		where TThis : class, new() {

	}
}
