using System;
using Android.OS;
using Android.Util;

namespace Com.Evmetia.Ims.Managers
{
	/// <summary>
	/// Handler of the transport thread. A managed handler catches what a posted callback throws, so
	/// one failing network call does not end the thread's message loop and stop the others.
	/// </summary>
	public class ManagedHandler : Handler
	{
		private const string Tag = "ManagedHandler";

		private readonly bool _catchExceptions;

		public ManagedHandler(Looper looper, bool catchExceptions) : base(looper)
		{
			_catchExceptions = catchExceptions;
		}

		public override void DispatchMessage(Message msg)
		{
			if (!_catchExceptions)
			{
				base.DispatchMessage(msg);
				return;
			}

			try
			{
				base.DispatchMessage(msg);
			}
			catch (Exception e)
			{
				Log.Error(Tag, "Callback failed: " + e);
			}
		}
	}
}
