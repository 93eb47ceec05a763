namespace Solvario.Presentation.Resources {

	/// <summary>
	/// The texts of the exceptions that the presentation library throws.
	/// </summary>
	internal static class ExceptionResources {

		public const string ControllerTypeDoesNotProvideControllerConstructor =
			"The controller type does not provide a constructor taking (environment, options, view, viewModel).";

		public const string ControllerSpawnFailure =
			"The controller could not be spawned.";
	}
}
