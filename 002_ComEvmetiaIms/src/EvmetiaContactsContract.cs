/*
 * Names the raw contact data columns that this app's own rows use; the three action labels all map
 * to Data4.
 */
namespace Com.Evmetia.Ims
{
	public class EvmetiaContactsContract
	{
		#region
		public readonly static string ContactUserIdData = "Data1";
		public readonly static string SendMessageData = "Data4";
		public readonly static string ViewProfileData = "Data4";
		public readonly static string InviteData = "Data4";
		#endregion

		public EvmetiaContactsContract ()
		{
		}
	}
}
