// Part of the stand-in of Mono.Android: Android.Runtime.JniHandleOwnership.
// Says whether a wrapper made from a handle takes over the reference it was given.
namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}
}
