/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using Android.App;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog.Util;

namespace Com.Evmetia.Ims.Screens.Widget.MaterialDialog
{
	public class MaterialDialogCompat
	{
		public MaterialDialogCompat()
		{
		}
	}
}
