namespace Solvario.Presentation {
	using System;
	using System.Reflection;

	using Agents;
	using Resources;

	/// <summary>
	/// Represents the default implementation of the <see cref="IControllerFactory"/> interface.
	/// </summary>
	public class DefaultControllerFactory : IControllerFactory {

		#region Methods
		/// <summary>
		/// Spawns a <see cref="IController"/> with the given argument(s).
		/// </summary>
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
		/// <para>
		/// The default implementation asserts the following prerequisites:
		/// <para>* the <paramref name="controllerType"/> is subclass of <see cref="Controller"/>.</para>
		/// <para>* the <paramref name="view"/> argument does not equal <c>null</c>.</para>
		/// <para>* the <paramref name="viewModel"/> argument does not equal <c>null</c>.</para>
		/// <para>* the <paramref name="environment"/> argument does not equal <c>null</c>.</para>
		/// <para>* the <paramref name="options"/> argument does not equal <c>null</c>.</para>
		/// </para>
		/// </remarks>
		public IController SpawnController(Type controllerType, IView view, object viewModel, AgentEnvironment environment, AgentOptions options) {

			// Verify arguments.
			{
				// Arguments are checked outside the try block. A bad argument therefore surfaces
				// as the exception raised by Verify and is not wrapped in
				// ControllerSpawnException.
				Verify.IsSubclassOf(controllerType, typeof(Controller), "controllerType", null);
				Verify.NotNull(view, "view", null);
				Verify.NotNull(viewModel, "viewModel", null);
				Verify.NotNull(environment, "environment", null);
				Verify.NotNull(options, "options", null);
			}

			try {
				// Creation always comes before connecting, so the bus is only ever given a fully
				// constructed controller.
				var newController = OnCreate(controllerType, view, viewModel, environment, options);
				// If connecting throws, the controller that was just created is not returned, and
				// the caller receives the wrapped exception.
				OnConnect(newController, environment, options);
				return newController;
			}
			catch (MissingMethodException ex) {
				// Activator.CreateInstance raises MissingMethodException when no constructor takes
				// (environment, options, view, viewModel). It is caught first so that it gets its
				// own message. The same message is also used if an overridden OnCreate or
				// OnConnect throws this exception type.
				throw new ControllerSpawnException(ExceptionResources.ControllerTypeDoesNotProvideControllerConstructor, ex);
			}
			catch (Exception ex) {
				// Anything else ends here, including exceptions thrown inside the controller's own
				// constructor, which Activator reports wrapped in TargetInvocationException.
				throw new ControllerSpawnException(ExceptionResources.ControllerSpawnFailure, ex);
			}
		}

		/// <summary>
		/// Called when the spawning of a controller is about to be executed.
		/// </summary>
		/// <param name="controllerType">The type of the <see cref="IController"/>
		/// that is to be spawned.</param>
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
		/// The default implementation throws the following exceptions.
		/// <para>* - the controller type did not provide the required constructor.</para>
		/// <para>* - the spawn attempt failed.</para>
		/// </exception>
		/// <remarks>
		/// <para>
		/// The controller type must provide a constructor with the signature:
		/// <para><c>(AgentEnvironment, AgentOptions, IView, object)</c>.</para>
		/// </para>
		/// </remarks>
		protected virtual IController OnCreate(Type controllerType, IView view, object viewModel, AgentEnvironment environment, AgentOptions options) {

			// Create controller object.
			return (IController)Activator.CreateInstance(controllerType, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] {
				environment,
				options,
				view,
				viewModel,
			}, null);
		}

		/// <summary>
		/// Called after the controller has been created.
		/// </summary>
		/// <param name="controller">The spawned <see cref="IController"/>.</param>
		/// <param name="environment">The <see cref="AgentEnvironment"/> object the
		/// spawned <see cref="IController"/> is connected to.</param>
		/// <param name="options">The <see cref="AgentOptions"/> the spawned <see cref="IController"/>
		/// is to be initialized with.</param>
		/// <remarks>
		/// The default implementation checks whether the controller is declared to be
		/// connected to a <see cref="MessageBus"/> by means of the <see cref="MessageBusConnectedAttribute"/>.
		/// If so, then the controller is connected to the message-bus provided by the
		/// current <see cref="AgentEnvironment"/> instance.
		/// </remarks>
		protected virtual void OnConnect(IController controller, AgentEnvironment environment, AgentOptions options) {

			// Connect controller to bus, if required.
			var runtimeEnvironment = environment as RuntimeEnvironment;
			// Only a RuntimeEnvironment exposes a MessageBus. With any other environment type the
			// controller is returned without being connected.
			if (runtimeEnvironment == null) {
				return;
			}

			// The attribute is looked up on the runtime type of the object that was actually
			// created. An overridden OnCreate that returns a different type is judged by that
			// type.
			if (!MessageBusConnectedAttribute.IsDefined(controller.GetType())) {
				return;
			}

			runtimeEnvironment.MessageBus.Connect(controller);
		}

		#endregion
	}
}
