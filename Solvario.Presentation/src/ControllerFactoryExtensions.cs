namespace Solvario.Presentation {
	using System;

	using Agents;

	/// <summary>
	/// Defines a set of extension methods on the <see cref="IControllerFactory"/> interface.
	/// </summary>
	public static class ControllerFactoryExtensions {

		/// <summary>
		/// Spawns a <see cref="IController"/> with the given argument(s).
		/// </summary>
		/// <param name="factory">The target <see cref="IControllerFactory"/>.</param>
		/// <param name="controllerType">The type of the <see cref="IController"/>
		/// that is to be spawned.</param>
		/// <param name="view">The <see cref="IView"/> that is to be associated
		/// with the spawned <see cref="IController"/>.</param>
		/// <param name="viewModel">The view-model that is to be associated with the spawned
		/// <see cref="IController"/>.</param>
		/// <param name="environment">The <see cref="AgentEnvironment"/> in which the
		/// <see cref="IController"/> is to be spawned.</param>
		/// <returns>The spawned <see cref="IController"/> object.</returns>
		/// <exception cref="ControllerSpawnException">
		/// 	<para>* - the spawn attempt failed.</para>
		/// </exception>
		/// <remarks>
		/// The controller type must provide a constructor with the signature <c>(AgentEnvironment, AgentOptions, IView, TViewModel)</c>.
		/// </remarks>
		public static IController SpawnController(this IControllerFactory factory, Type controllerType, IView view, object viewModel, AgentEnvironment environment) {

			// The options argument is AgentOptions.Empty rather than null because
			// DefaultControllerFactory rejects a null options argument before it creates anything.
			// This overload does no checks of its own. Whether controllerType derives from
			// Controller, and whether it has the required four-argument constructor, is left to
			// the factory. Calling it on a null factory throws NullReferenceException at this
			// call.
			return factory.SpawnController(controllerType, view, viewModel, environment, AgentOptions.Empty);
		}

		/// <summary>
		/// Spawns a <see cref="IController"/> with view-model defaults.
		/// </summary>
		/// <typeparam name="TController">The type of the <see cref="IController"/> that is to be spawned.</typeparam>
		/// <typeparam name="TViewModel">The type of the <see cref="IController"/>'s view-model argument.</typeparam>
		/// <param name="factory">The target <see cref="IControllerFactory"/>.</param>
		/// <param name="view">The <see cref="IView"/> that is to be associated
		/// with the spawned <see cref="IController"/>.</param>
		/// <param name="environment">The <see cref="AgentEnvironment"/> in which the
		/// <see cref="IController"/> is to be spawned.</param>
		/// <param name="options">The <see cref="AgentOptions"/> the spawned <see cref="IController"/>
		/// is to be initialized with.</param>
		/// <returns>The spawned <see cref="IController"/> object.</returns>
		/// <exception cref="ControllerSpawnException">
		/// 	<para>* - the spawn attempt failed.</para>
		/// </exception>
		/// <remarks>
		/// <para>
		/// The controller type must provide a constructor with the signature:
		/// <para><c>(AgentEnvironment, AgentOptions, IView, TViewModel)</c>.</para>
		/// </para>
		/// </remarks>
		public static IController SpawnController<TController, TViewModel>(this IControllerFactory factory, IView view, AgentEnvironment environment, AgentOptions options)
			where TController : Controller<TViewModel>
			where TViewModel : new() {

			return factory.SpawnController(typeof(TController), view, (new TViewModel()), environment, options);
		}

		/// <summary>
		/// Spawns a <see cref="IController"/> with view-model defaults.
		/// </summary>
		/// <typeparam name="TController">The type of the <see cref="IController"/> that is to be spawned.</typeparam>
		/// <typeparam name="TViewModel">The type of the <see cref="IController"/>'s view-model argument.</typeparam>
		/// <param name="factory">The target <see cref="IControllerFactory"/>.</param>
		/// <param name="view">The <see cref="IView"/> that is to be associated
		/// with the spawned <see cref="IController"/>.</param>
		/// <param name="environment">The <see cref="AgentEnvironment"/> in which the
		/// <see cref="IController"/> is to be spawned.</param>
		/// <returns>The spawned <see cref="IController"/> object.</returns>
		/// <exception cref="ControllerSpawnException">
		/// 	<para>* - the spawn attempt failed.</para>
		/// </exception>
		/// <remarks>
		/// The controller type must provide a constructor with the signature
		/// <c>(AgentEnvironment, AgentOptions, IView, TViewModel)</c>.
		/// </remarks>
		public static IController SpawnController<TController, TViewModel>(this IControllerFactory factory, IView view, AgentEnvironment environment)
			where TController : Controller<TViewModel>
			where TViewModel : new() {

			return factory.SpawnController(typeof(TController), view, (new TViewModel()), environment, AgentOptions.Empty);
		}

		/// <summary>
		/// Spawns a <see cref="IController"/> with the given argument(s).
		/// </summary>
		/// <typeparam name="TController">The type of the <see cref="IController"/> that is to be spawned.</typeparam>
		/// <typeparam name="TViewModel">The type of the <see cref="IController"/>'s view-model argument.</typeparam>
		/// <param name="factory">The target <see cref="IControllerFactory"/>.</param>
		/// <param name="view">The <see cref="IView"/> that is to be associated
		/// with the spawned <see cref="IController"/>.</param>
		/// <param name="viewModel">The view-model that is to be associated with the spawned
		/// <see cref="IController"/>.</param>
		/// <param name="environment">The <see cref="AgentEnvironment"/> in which the
		/// <see cref="IController"/> is to be spawned.</param>
		/// <param name="options">The <see cref="AgentOptions"/> the spawned <see cref="IController"/>
		/// is to be initialized with.</param>
		/// <returns>The spawned <see cref="IController"/> object.</returns>
		/// <exception cref="ControllerSpawnException">
		/// 	<para>* - the spawn attempt failed.</para>
		/// </exception>
		/// <remarks>
		/// <para>
		/// The controller type must provide a constructor with the signature:
		/// <para><c>(AgentEnvironment, AgentOptions, IView, TViewModel)</c>.</para>
		/// </para>
		/// </remarks>
		public static IController SpawnController<TController, TViewModel>(this IControllerFactory factory, IView view, TViewModel viewModel, AgentEnvironment environment, AgentOptions options)
			where TController : Controller<TViewModel>
			where TViewModel : new() {

			return factory.SpawnController(typeof(TController), view, viewModel, environment, options);
		}

		/// <summary>
		/// Spawns a <see cref="IController"/> with the given argument(s).
		/// </summary>
		/// <typeparam name="TController">The type of the <see cref="IController"/> that is to be spawned.</typeparam>
		/// <typeparam name="TViewModel">The type of the <see cref="IController"/>'s view-model argument.</typeparam>
		/// <param name="factory">The target <see cref="IControllerFactory"/>.</param>
		/// <param name="view">The <see cref="IView"/> that is to be associated
		/// with the spawned <see cref="IController"/>.</param>
		/// <param name="viewModel">The view-model that is to be associated with the spawned
		/// <see cref="IController"/>.</param>
		/// <param name="environment">The <see cref="AgentEnvironment"/> in which the
		/// <see cref="IController"/> is to be spawned.</param>
		/// <returns>The spawned <see cref="IController"/> object.</returns>
		/// <exception cref="ControllerSpawnException">
		/// 	<para>* - the spawn attempt failed.</para>
		/// </exception>
		/// <remarks>
		/// The controller type must provide a constructor with the signature <c>(AgentEnvironment, AgentOptions, IView, TViewModel)</c>.
		/// </remarks>
		public static IController SpawnController<TController, TViewModel>(this IControllerFactory factory, IView view, TViewModel viewModel, AgentEnvironment environment)
			where TController : Controller<TViewModel>
			where TViewModel : new() {

			return factory.SpawnController(typeof(TController), view, viewModel, environment, AgentOptions.Empty);
		}

		/// <summary>
		/// Spawns a <see cref="IController"/> with view-model defaults.
		/// </summary>
		/// <typeparam name="TController">The type of the <see cref="IController"/> that is to be spawned.</typeparam>
		/// <typeparam name="TViewModel">The type of the <see cref="IController"/>'s view-model argument.</typeparam>
		/// <typeparam name="TEnvironment">The type of the <see cref="AgentEnvironment"/> argument.</typeparam>
		/// <typeparam name="TOptions">The type of the <see cref="AgentOptions"/> argument.</typeparam>
		/// <param name="factory">The target <see cref="IControllerFactory"/>.</param>
		/// <param name="view">The <see cref="IView"/> that is to be associated
		/// with the spawned <see cref="IController"/>.</param>
		/// <param name="environment">The <see cref="AgentEnvironment"/> in which the
		/// <see cref="IController"/> is to be spawned.</param>
		/// <param name="options">The <see cref="AgentOptions"/> the spawned <see cref="IController"/>
		/// is to be initialized with.</param>
		/// <returns>The spawned <see cref="IController"/> object.</returns>
		/// <exception cref="ControllerSpawnException">
		/// 	<para>* - the spawn attempt failed.</para>
		/// </exception>
		/// <remarks>
		/// <para>
		/// The controller type must provide a constructor with the signature:
		/// <para><c>(TEnvironment, TOptions, IView, TViewModel)</c>.</para>
		/// </para>
		/// </remarks>
		public static IController SpawnController<TController, TViewModel, TEnvironment, TOptions>(this IControllerFactory factory, IView view, TEnvironment environment, TOptions options)
			where TController : Controller<TViewModel, TEnvironment, TOptions>
			where TViewModel : new()
			where TEnvironment : AgentEnvironment
			where TOptions : AgentOptions {

			// A new TViewModel is created on every call, so no two spawned controllers share a
			// view-model. The constraint on TController is only checked at compile time. It does
			// not guarantee the constructor shape, so a missing (TEnvironment, TOptions, IView,
			// TViewModel) constructor only shows up at runtime. The view-model is constructed
			// before the factory is entered. If its constructor throws, that exception reaches the
			// caller as it is and is not wrapped in ControllerSpawnException. The factory receives
			// the environment as a plain AgentEnvironment, but its runtime type is kept, so the
			// connect step still sees a RuntimeEnvironment.
			return factory.SpawnController(typeof(TController), view, (new TViewModel()), environment, options);
		}

		/// <summary>
		/// Spawns a <see cref="IController"/> with the given argument(s).
		/// </summary>
		/// <typeparam name="TController">The type of the <see cref="IController"/> that is to be spawned.</typeparam>
		/// <typeparam name="TViewModel">The type of the <see cref="IController"/>'s view-model argument.</typeparam>
		/// <typeparam name="TEnvironment">The type of the <see cref="AgentEnvironment"/> argument.</typeparam>
		/// <typeparam name="TOptions">The type of the <see cref="AgentOptions"/> argument.</typeparam>
		/// <param name="factory">The target <see cref="IControllerFactory"/>.</param>
		/// <param name="view">The <see cref="IView"/> that is to be associated
		/// with the spawned <see cref="IController"/>.</param>
		/// <param name="viewModel">The view-model that is to be associated with the spawned
		/// <see cref="IController"/>.</param>
		/// <param name="environment">The <see cref="AgentEnvironment"/> in which the
		/// <see cref="IController"/> is to be spawned.</param>
		/// <param name="options">The <see cref="AgentOptions"/> the spawned <see cref="IController"/>
		/// is to be initialized with.</param>
		/// <returns>The spawned <see cref="IController"/> object.</returns>
		/// <exception cref="ControllerSpawnException">
		/// 	<para>* - the spawn attempt failed.</para>
		/// </exception>
		/// <remarks>
		/// <para>
		/// The controller type must provide a constructor with the signature:
		/// <para><c>(TEnvironment, TOptions, IView, TViewModel)</c>.</para>
		/// </para>
		/// </remarks>
		public static IController SpawnController<TController, TViewModel, TEnvironment, TOptions>(this IControllerFactory factory, IView view, TViewModel viewModel, TEnvironment environment, TOptions options)
			where TController : Controller<TViewModel, TEnvironment, TOptions>
			where TViewModel : new()
			where TEnvironment : AgentEnvironment
			where TOptions : AgentOptions {

			// The view-model is passed on as object, so a value-type TViewModel is boxed here.
			// TViewModel must still satisfy the new() constraint even though the caller supplies
			// the instance. A null view-model is not rejected here, but the default factory
			// refuses it before anything is created.
			return factory.SpawnController(typeof(TController), view, viewModel, environment, options);
		}
	}
}
