using Android.Support.V7.Widget;
using Android.Views;

namespace Com.Evmetia.Ims.Screens.Wrappers
{
	/// <summary>
	/// RecyclerView holder base of the app's rows; subclasses look up their child views in the
	/// constructor.
	/// </summary>
	public class BaseViewHolder : RecyclerView.ViewHolder
	{
		public BaseViewHolder(View view) : base(view)
		{
		}
	}
}
