using Android.OS;

namespace Com.Evmetia.Ims.Managers
{
	/// <summary>
	/// Handler of the transport thread. It records whether the looper it posts to is the pool's own
	/// thread (as the pool's descriptors do) rather than one shared with other handlers.
	/// </summary>
	public class ManagedHandler : Handler
	{
		public ManagedHandler(Looper looper, bool ownsLooper) : base(looper)
		{
			OwnsLooper = ownsLooper;
		}

		public bool OwnsLooper { get; private set; }
	}
}
