/*
 * Obsolete empty subclass of ButtonCallback; using it raises a compiler warning.
 */
using Android.OS;

namespace Com.Evmetia.Ims.Screens.Widget.MaterialDialog
{
	[System.Obsolete]
	public abstract class SimpleCallback : ButtonCallback
	{

	}
}
