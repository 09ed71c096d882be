/*
 * Caches the child views of a notification row: photo, info area, title, time, action area and
 * three buttons.
 */
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Wrappers;
using Com.Evmetia.Ims.Utilities.PhotoUtils;

namespace Com.Evmetia.Ims.Screens.SlideMenu.Wrappers
{
	public class SlidingNotificationHolder : BaseViewHolder
	{

		public AvatarView PhotoView { get; set; }

		public View InfoView { get; set; }

		public TextView TitleField { get; set; }

		public TextView TimeField { get; set; }

		public View ActionView { get; set; }

		public View OpenProfileBtn { get; set; }

		public View AcceptBtn { get; set; }

		public View DeclineBtn { get; set; }

		/// <summary>
		/// Only the photo and the two text fields are cast. The other five stay plain View, so any
		/// view type with those ids works, and a missing id leaves the field null without throwing.
		/// </summary>
		public SlidingNotificationHolder(View baseView) : base(baseView)
		{
			PhotoView = (AvatarView) baseView.FindViewById(Resource.Id.contact_photo);
			InfoView = baseView.FindViewById(Resource.Id.notif_info_holder);
			TitleField = (TextView) baseView.FindViewById(Resource.Id.notif_field);
			TimeField = (TextView) baseView.FindViewById(Resource.Id.time_field);
			ActionView = baseView.FindViewById(Resource.Id.notif_action_holder);
			OpenProfileBtn = baseView.FindViewById(Resource.Id.open_profile_btn);
			AcceptBtn = baseView.FindViewById(Resource.Id.btn_accept);
			DeclineBtn = baseView.FindViewById(Resource.Id.btn_decline);
		}
	}
}
