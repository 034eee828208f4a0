using PrisatixNative;

namespace Prisatix.MAUI.Binding.iOS {
	/// <summary>
	/// The native framework's version fields, read from the PrisatixNative stand-in.
	/// </summary>
	public static partial class Constants {
		[global::Foundation.Field ("Prisatix_FrameworkVersionNumber", "Prisatix")]
		public static double Prisatix_FrameworkVersionNumber {
			get { return NativeAgent.FrameworkVersionNumber; }
		}

		[global::Foundation.Field ("Prisatix_FrameworkVersionString", "Prisatix")]
		public static string Prisatix_FrameworkVersionString {
			get { return NativeAgent.FrameworkVersionString; }
		}
	}
}
