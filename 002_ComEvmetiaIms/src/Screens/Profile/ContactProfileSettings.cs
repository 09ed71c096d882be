/*
 * Supplies the profile page for another contact. The constructor inflates the layout and loads the
 * title, Init only stores the contact, and nothing is saved to or restored from instance state.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Util;
using Android.OS;
using Com.Evmetia.Ims.Managers;
using Java.Lang;
using Com.Evmetia.Ims.Screens.Widget;

namespace Com.Evmetia.Ims.Screens.Profile
{
	class ContactProfileSettings : Java.Lang.Object, IProfileSettings
	{

		private Context _context;
		private View _content;
		private string _title;

		private Mono.EvmeTia.Core.BL.Models.Contact _contact;

		public ContactProfileSettings(Context context, ViewGroup parent)
		{
			_context = context;
			_title = _context.GetString(Resource.String.profile_contact_profile_title);
			_content = LayoutInflater.From(context).Inflate(Resource.Layout.contact_profile_settings, parent, false);
		}

		public void Init(Mono.EvmeTia.Core.BL.Models.Contact contact, Bundle savedInstanceState)
		{
			_contact = contact;
		}

		public void OnSaveInstanceState(Bundle outState)
		{

		}

		#region interface impl

		public View Contet
		{
			get { return _content; }
		}

		public string Title
		{
			get { return _title; }
		}

		/// <summary>
		/// Nothing needs to be written for a contact, so the callback runs at once on the calling
		/// thread; a null callback is ignored.
		/// </summary>
		public void Apply(Action callback)
		{
			if (callback != null)
			{
				callback();
			}
		}

		public void OnClosed()
		{

		}

		#endregion
	}
}
