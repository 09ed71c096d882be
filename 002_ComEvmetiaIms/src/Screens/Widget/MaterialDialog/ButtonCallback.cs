/*
 * Base for dialog button handlers; each of the three hooks does nothing unless a subclass
 * overrides it.
 */
using Android.OS;

namespace Com.Evmetia.Ims.Screens.Widget.MaterialDialog
{
    public abstract class ButtonCallback
    {
        public virtual void OnPositive(MaterialDialog dialog)
        {
		}

        public virtual void OnNegative(MaterialDialog dialog)
        {
		}

        public virtual void OnNeutral(MaterialDialog dialog)
        {
		}
	}
}
