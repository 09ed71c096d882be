// Part of the stand-in of Mono.Android: Android.Runtime.JNINativeWrapper. Without a Java VM
// no native method is registered, so the callback delegate is handed back as it is.
using System;

namespace Android.Runtime
{
	public static class JNINativeWrapper
	{
		public static Delegate CreateDelegate (Delegate dlg)
		{
			if (dlg == null)
				throw new ArgumentNullException ("dlg");
			return dlg;
		}
	}
}
