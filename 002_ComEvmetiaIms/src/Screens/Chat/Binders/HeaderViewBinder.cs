/*
 * Shows or collapses the date header above a chat row. The header is visible for the first row or
 * wherever ChatBinderElement reports a change of day offset, and its text comes from GetHeader on
 * the message time converted to local time.
 */
using System;
using System.Globalization;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Screens.Chat.Binders.Element;
using Com.Evmetia.Ims.Screens.Chat.Binders.Settings;
using Com.Evmetia.Ims.Screens.Widget.ListViewBinders;
using Com.Evmetia.Ims.Screens.Util;

namespace Com.Evmetia.Ims.Screens.Chat.Binders
{
	public class HeaderViewBinder : BaseViewBinder<ChatBinderElement, ChatBinderSettings>
	{
		private readonly View _headerContent;

		private readonly TextView _headerText;

		public HeaderViewBinder(View view) : base (view)
		{
			_headerContent = view.FindViewById (Resource.Id.fl_header);
			_headerText = (TextView)view.FindViewById (Resource.Id.header_text);	
		}

		public override void Bind (ChatBinderElement binderElement, ChatBinderSettings settings)
		{
			if (binderElement.IsFirst) {
				_headerContent.Visibility = ViewStates.Visible;
				_headerText.Text = GetHeader (settings, binderElement.CurrentMessage.Time.ToLocalTime ());
			} else {
				if (binderElement.IsHeaderVisible) {
					_headerContent.Visibility = ViewStates.Visible;
					_headerText.Text = GetHeader (settings, binderElement.CurrentMessage.Time.ToLocalTime ());
				} else {
					// Gone rather than Invisible, so rows without a header take no space for it.
					_headerContent.Visibility = ViewStates.Gone;
				}
			}
		}

		private string GetHeader(ChatBinderSettings settings, DateTime time)
		{
			string header = settings.GetSymbolicData (time);
			// When the symbolic label equals TimeUtils.AllHeader, the German short date
			// (day.month.year) is shown instead.
			if (header.Equals (TimeUtils.AllHeader)) {
				header = time.ToString("d", CultureInfo.CreateSpecificCulture("de-DE"));
			}
			return header;
		}
	}
}
