// Part of the stand-in of Mono.Android (host): Android.Telephony. There is no SMS radio; a PDU
// handed in is read in the plain layout the host itself writes (see SmsMessage.CreateFromPdu).
using System;
using System.Text;

namespace Android.Telephony
{
	public class SmsMessage : Java.Lang.Object
	{
		SmsMessage(string from, string body)
		{
			DisplayOriginatingAddress = from;
			MessageBody = body;
		}

		public string DisplayOriginatingAddress { get; private set; }
		public string MessageBody { get; private set; }

		/// <summary>The host's PDU: UTF-8 "sender\nbody"; anything else is not a message (null).</summary>
		public static SmsMessage CreateFromPdu(byte[] pdu)
		{
			if (pdu == null)
				return null;
			var text = Encoding.UTF8.GetString(pdu);
			int nl = text.IndexOf('\n');
			return nl < 0 ? null : new SmsMessage(text.Substring(0, nl), text.Substring(nl + 1));
		}

	}

	public class TelephonyManager : Java.Lang.Object
	{
		internal TelephonyManager()
		{
		}

		public string DeviceId { get { return null; } }
	}
}
