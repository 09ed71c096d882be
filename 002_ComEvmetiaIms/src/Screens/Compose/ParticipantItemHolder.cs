/*
 * Holds the child views of one participant row so the adapter can bind them without searching the
 * layout again. The constructor looks up each control once from the inflated row and exposes it
 * through a read-only property.
 */
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Wrappers;
using Com.Evmetia.Ims.Utilities.PhotoUtils;

namespace Com.Evmetia.Ims.Screens.Compose
{
	public class ParticipantItemHolder : BaseViewHolder
	{
		public TextView NameField { get; private set; }

		public TextView IdField { get; private set; }

		public AvatarView PhotoView { get; private set; }

		public RelativeLayout ControlsLayout { get; private set; }

		public CheckBox AddCheckbox { get; private set; }

		public ImageView AddButton { get; private set; }

		/// <summary>
		/// When given a plain View with no children, as the adapter does for its footer, none of
		/// the ids match, each lookup yields null, and every property stays null.
		/// </summary>
		public ParticipantItemHolder(View baseView) : base(baseView)
		{
			NameField = (TextView)baseView.FindViewById(Resource.Id.participantAdd_nameLabel);
			PhotoView = (AvatarView)baseView.FindViewById(Resource.Id.participantAdd_avatarImage);
			ControlsLayout = (RelativeLayout)baseView.FindViewById(Resource.Id.participantAdd_controlsLayout);
			AddCheckbox = (CheckBox)baseView.FindViewById(Resource.Id.participantAdd_recipientCheck);
			AddButton = (ImageView)baseView.FindViewById(Resource.Id.participantAdd_addButtonImage);
			IdField = (TextView)baseView.FindViewById(Resource.Id.participantAdd_idField);
		}
	}
}
