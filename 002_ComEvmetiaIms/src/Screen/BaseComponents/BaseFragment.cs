using System;
using Android.OS;
using Com.Evmetia.Ims.Managers;

namespace Com.Evmetia.Ims.Screen.BaseComponents
{
	/// <summary>
	/// Common support fragment: holds the UI handler and runs work posted from other threads only
	/// while the fragment is still attached.
	/// </summary>
	public class BaseFragment : Android.Support.V4.App.Fragment
	{
		protected Handler _uiHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);

		/// <summary>
		/// True while the fragment is attached and its view exists, so views and the activity may be
		/// touched.
		/// </summary>
		protected bool EnsureNotNull
		{
			get { return IsAdded && Activity != null && View != null; }
		}

		/// <summary>
		/// Posts the action to the UI thread; it is dropped if the fragment has been detached by
		/// the time it runs.
		/// </summary>
		protected void SafeCallOnUi(Action action)
		{
			_uiHandler.Post(() =>
			{
				if (IsAdded && Activity != null)
				{
					action();
				}
			});
		}
	}
}
