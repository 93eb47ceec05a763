namespace Solvario.Presentation {

	/// <summary>
	/// Provides a standard implementation of a value-converter that can be used within XAML bindings.
	/// </summary>
	/// <typeparam name="TFrom">The type to convert from.</typeparam>
	/// <typeparam name="TTo">The type to convert to.</typeparam>
	public abstract class ValueConverter<TFrom, TTo> : ValueConverter<TFrom, TTo, object> {

	}
}
