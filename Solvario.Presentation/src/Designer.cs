namespace Solvario.Presentation {
	using System;
	using System.ComponentModel;
	using System.Threading;
	using System.Windows;

	/// <summary>
	/// Provides support for designing rich-client applications.
	/// </summary>
	/// <threadsafety static="true"/>
	public static class Designer {

		/// <summary>
		/// With PublicationOnly, racing first reads may each run the resolver, but only one result
		/// is kept. A failure is not cached, so the next read tries again.
		/// </summary>
		private static Lazy<bool> sLazyIsInDesignMode = new Lazy<bool>(_ResolveIsDesignMode, LazyThreadSafetyMode.PublicationOnly);

		/// <summary>
		/// Specifies the name of <see cref="CategoryAttribute"/>-decorated
		/// categories that are to accommodate custom properties.
		/// </summary>
		public const string CustomPropertiesCategory = "Custom Properties";

		/// <summary>
		/// Gets a value indicating whether the current process is executing
		/// in design mode.
		/// </summary>
		/// <value>A value indicating whether the current process is executing
		/// in design mode.</value>
		public static bool IsDesignMode {
			get { return sLazyIsInDesignMode.Value; }
		}

		/// <summary>
		/// Gets a value indicating whether the current process is <em>not</em>
		/// executing in design mode.
		/// </summary>
		/// <value>A value indicating whether the current process is <em>not</em>
		/// executing in design mode.</value>
		public static bool IsRuntimeMode {
			// This is always the exact negation of IsDesignMode, so both properties share the same
			// single resolution.
			get { return !IsDesignMode; }
		}

		private static bool _ResolveIsDesignMode() {

			// Design tools override the default value of this property's metadata. Reading that
			// default therefore answers for the whole process without needing an element instance.
			return (bool)DependencyPropertyDescriptor.FromProperty(
				DesignerProperties.IsInDesignModeProperty,
				typeof(FrameworkElement)).Metadata.DefaultValue;
		}
	}
}
