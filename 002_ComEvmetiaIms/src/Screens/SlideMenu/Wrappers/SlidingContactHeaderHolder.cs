/*
 * Holds the photo, name and id views of a contact header row, each looked up once by resource id
 * in the constructor so callers can set them without searching the view tree again.
 */
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Wrappers;
using Com.Evmetia.Ims.Utilities.PhotoUtils;

namespace Com.Evmetia.Ims.Screens.SlideMenu.Wrappers
{
    public class SlidingContactHeaderHolder : BaseViewHolder
    {

        public AvatarView ContactPhoto { get; set; }

        public TextView ContactName { get; set; }

        public TextView ContactId { get; set; }

        public SlidingContactHeaderHolder(View view) : base(view)
        {
            // A missing id yields null, but a view of another type under that id makes the cast
            // throw.
            ContactPhoto = (AvatarView) view.FindViewById(Resource.Id.contact_photo);
            ContactName = (TextView) view.FindViewById(Resource.Id.contact_name);
            ContactId = (TextView) view.FindViewById(Resource.Id.user_id);
        }
    }
}
