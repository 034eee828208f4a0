/*
 * Holds privacy choices as plain managed values: crash replay, crash reporting and the data
 * collection level. Setting them calls nothing native. A new instance starts with both flags false
 * and the level at the enum's default value.
 */
using PrisatixNative;

namespace Prisatix.MAUI.Binding.iOS {
	/// <summary>
	/// Binding of the native privacy options: the values to apply, or the ones in force.
	/// </summary>
	[global::Foundation.Register ("DTXUserPrivacyOptions", true)]
	public class DTXUserPrivacyOptions : global::Foundation.NSObject {
		[global::Foundation.Export ("init")]
		public DTXUserPrivacyOptions ()
		{
		}

		public virtual bool CrashReplayOptedIn {
			[global::Foundation.Export ("crashReplayOptedIn")]
			get;
			[global::Foundation.Export ("setCrashReplayOptedIn:")]
			set;
		}

		public virtual bool CrashReportingOptedIn {
			[global::Foundation.Export ("crashReportingOptedIn")]
			get;
			[global::Foundation.Export ("setCrashReportingOptedIn:")]
			set;
		}

		public virtual Enums.Prisatix.DTX_DataCollectionLevel DataCollectionLevel {
			[global::Foundation.Export ("dataCollectionLevel")]
			get;
			[global::Foundation.Export ("setDataCollectionLevel:")]
			set;
		}
	}
}
