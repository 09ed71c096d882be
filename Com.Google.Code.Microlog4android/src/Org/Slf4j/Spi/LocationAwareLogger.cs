/*
 * Exposes the SLF4J location-aware logger's level codes and root logger name as constants, plus an
 * obsolete subclass that adds nothing.
 */
using System;
using Android.Runtime;


namespace Org.Slf4j.Spi{
	[Register ("org/slf4j/spi/LocationAwareLogger")]
	public abstract class LocationAwareLogger {
		/// <summary>
		/// Level codes rise in steps of ten from trace at 0 to error at 40, so a larger value means
		/// a more severe level.
		/// </summary>
		[Register ("DEBUG_INT")]
		public const int DebugInt = 10;
		[Register ("ERROR_INT")]
		public const int ErrorInt = 40;
		[Register ("INFO_INT")]
		public const int InfoInt = 20;
		[Register ("TRACE_INT")]
		public const int TraceInt = 0;
		[Register ("WARN_INT")]
		public const int WarnInt = 30;
		[Register ("ROOT_LOGGER_NAME")]
		public const string RootLoggerName = "ROOT";

		/// <summary>
		/// Being internal, this constructor lets only this assembly derive from the type.
		/// </summary>
		internal LocationAwareLogger ()
		{
		}
	}
	[Obsolete ("Use the 'LocationAwareLogger' type. This type will be removed in Mono for Android 5.0.")]
	public abstract class LocationAwareLoggerConsts : global::Org.Slf4j.Spi.LocationAwareLogger {
		/// <summary>
		/// A private constructor on an abstract class means nothing can create or extend it.
		/// </summary>
		private LocationAwareLoggerConsts ()
		{
		}
	}
}
