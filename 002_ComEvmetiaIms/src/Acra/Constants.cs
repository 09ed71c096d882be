/*
 * Holds a single log tag constant for code in this namespace.
 */
using System;

namespace Com.Evmetia.Ims.Acra {
	internal class Constants {
		public const String LOG_TAG			= "Mono.Android.Crasher";
	}
}
