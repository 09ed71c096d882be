/*
 * Obsolete empty subclass of SimpleCallback; using it raises a compiler warning.
 */
using Android.OS;

namespace Com.Evmetia.Ims.Screens.Widget.MaterialDialog
{
	[System.Obsolete]
	public abstract class Callback : SimpleCallback
	{

	}
}
