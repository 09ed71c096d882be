using System;
using Mono.EvmeTia.Core.Utilities;
using LordaNix.Cry;

namespace Mono.EvmeTia.Core.BL.Models.Extras
{
	/// <summary>
	/// Represents message with optional file inside.
	/// </summary>
	public class MessageExtaItem : Message
	{
		/// <summary>
		/// File object.
		/// </summary>
		public File File { get; set; }

		/// <summary>
		/// Base c-tor. It's necessary for JSON deserialization.
		/// </summary>
		public MessageExtaItem()
		{
			
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="message">Message.</param>
		public MessageExtaItem(Message message)
			: base(message)
		{
			// Sets the ID from the source message whatever the base copy constructor carries over.
			ID = message.ID;
		}

		/// <summary>
		/// Overloaded copy constructor.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="file">File.</param>
		public MessageExtaItem(Message message, File file)
			: this(message)
		{
			// File stays null unless the file is non-null with a non-zero ID. A file with ID 0 is
			// treated the same as no file.
			if (file != null)
			{
				if (file.ID != 0)
				{
					File = file;
				}
			}
		}
	}

	/// <summary>
	/// Represents chat room participant with action type.
	/// </summary>
	public class ParticipantExtraItem
	{
		/// <summary>
		/// Target contact.
		/// </summary>
		public Contact Contact { get; private set; }

		/// <summary>
		/// Target chat participant action type.
		/// </summary>
		public ChatParticipantActionType ActionType { get; private set; }

		/// <summary>
		/// Base c-tor.
		/// </summary>
		/// <param name="contact">Contact.</param>
		/// <param name="actionType">Action type.</param>
		public ParticipantExtraItem(Contact contact, ChatParticipantActionType actionType)
		{
			// Throws ArgumentException, not ArgumentNullException, so handlers catching only the
			// latter will miss it.
			if (contact == null)
			{
				throw new ArgumentException("Contact can't be null.");
			}

			Contact = contact;
			ActionType = actionType;
		}
	}
	
	
	/// <summary>
	/// Maps a history period name to the cutoff time before which messages fall outside the period.
	/// </summary>
	public class MessageHistoryHelper
	{
		
		public const string HistoryHour = "hour";

		
		public const string HistoryDay = "day";

		
		public const string History3Days = "3days";

		
		public const string HistoryWeek = "week";

		
		public const string HistoryMonth = "month";

		public const string HistoryAlways = "always";

		/// <summary>
		/// Matching is exact and case-sensitive. "always", any unknown name, or a cutoff below
		/// DateTime.MinValue all return DateTime.MinValue. A null period throws
		/// NullReferenceException, which is not caught.
		/// </summary>
		public static DateTime GetBeforeDate(string historyPeriod, DateTime baseTime)
		{
			try
			{
				if (historyPeriod.Equals(HistoryHour))
				{
					return baseTime.AddHours(-1);
				}
				else if (historyPeriod.Equals(HistoryDay))
				{
					return baseTime.AddDays(-1);
				}
				else if (historyPeriod.Equals(MessageHistoryHelper.History3Days))
				{
					return baseTime.AddDays(-3);
				}
				else if (historyPeriod.Equals(HistoryWeek))
				{
					return baseTime.AddDays(-7);
				}
				else if (historyPeriod.Equals(HistoryMonth))
				{
					// AddMonths clamps the day, so a base time on March 31 gives the last day of
					// February.
					return baseTime.AddMonths(-1);
				}
			}
			catch (ArgumentOutOfRangeException)
			{
				// Reached when baseTime is within the period of DateTime.MinValue, for example
				// AddHours(-1) during the first hour of year 1.
				return default(DateTime);
			}

			return default(DateTime);
		}
	}
}
