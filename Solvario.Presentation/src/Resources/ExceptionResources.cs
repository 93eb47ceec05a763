namespace Solvario.Presentation.Resources {

	/// <summary>
	/// The texts of the exceptions that the presentation library throws.
	/// </summary>
	internal static class ExceptionResources {

		/// <summary>
		/// Specifies the text of the <see cref="ControllerSpawnException"/> that is thrown when
		/// a controller type lacks the constructor that the factory calls.
		/// </summary>
		public const string ControllerTypeDoesNotProvideControllerConstructor =
			"The controller type does not provide a constructor taking (environment, options, view, viewModel).";

		/// <summary>
		/// Specifies the text of the <see cref="ControllerSpawnException"/> that is thrown when
		/// creating or connecting a controller fails for any other reason.
		/// </summary>
		public const string ControllerSpawnFailure =
			"The controller could not be spawned.";
	}
}
