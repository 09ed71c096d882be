// Part of the stand-in of Mono.Android: Android.Runtime.IJavaObject, the interface of every
// object that has a (stand-in) Java peer, named by its Handle.
using System;

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}
}
