using System;
using System.IO;
using System.Net.Sockets;
using Android.Content;
using Brunet.Util;
using LordaNix.Cry;

namespace Com.Evmetia.Ims.Screens.Util
{
	/// <summary>
	/// Turns errors of the core and the servers into text for the user. Server errors carry a
	/// ServiceException.ErrorCodes value; other failures of the connection read as network errors.
	/// </summary>
	public static class ErrorMessageConverter
	{
		public static string GetMessage(Exception ex, Context context)
		{
			// Work run through tasks arrives wrapped; the first real cause decides the text.
			var aggregate = ex as AggregateException;
			if (aggregate != null && aggregate.InnerExceptions.Count > 0)
			{
				return GetMessage(aggregate.InnerExceptions[0], context);
			}

			var adrException = ex as AdrException;
			if (adrException != null)
			{
				return GetMessage(adrException.Code, context, adrException.Message);
			}

			if (ex is SocketException || ex is IOException || ex is TimeoutException)
			{
				return context.GetString(Resource.String.error_network);
			}

			if (ex.InnerException != null)
			{
				return GetMessage(ex.InnerException, context);
			}

			return string.IsNullOrEmpty(ex.Message) ? context.GetString(Resource.String.smth_went_wrong) : ex.Message;
		}

		/// <summary>
		/// An unknown code gives defaultMessage, or the generic text when that is empty.
		/// </summary>
		public static string GetMessage(int errorCode, Context context, string defaultMessage)
		{
			if (errorCode == ServiceException.ErrorCodes.AccountNotFound)
			{
				return context.GetString(Resource.String.error_account_not_found);
			}
			if (errorCode == ServiceException.ErrorCodes.IncorrectPassword || errorCode == ServiceException.ErrorCodes.Forbiden)
			{
				return context.GetString(Resource.String.wrong_password_msg);
			}
			if (errorCode == ServiceException.ErrorCodes.IncorrectIncomingData)
			{
				return context.GetString(Resource.String.error_incorrect_data);
			}
			if (errorCode == ServiceException.ErrorCodes.EmailAlreadyExist)
			{
				return context.GetString(Resource.String.error_email_already_exist);
			}
			if (errorCode == ServiceException.ErrorCodes.IncorrectPin)
			{
				return context.GetString(Resource.String.error_incorrect_pin);
			}
			if (errorCode == ServiceException.ErrorCodes.VersionMissmatch || errorCode == ServiceException.ErrorCodes.ClientVersionNotSupported)
			{
				return context.GetString(Resource.String.must_upgrade);
			}
			if (errorCode == ServiceException.ErrorCodes.NetworkUnreachable || errorCode == ServiceException.ErrorCodes.NetworkProblem)
			{
				return context.GetString(Resource.String.error_network);
			}

			return string.IsNullOrEmpty(defaultMessage) ? context.GetString(Resource.String.smth_went_wrong) : defaultMessage;
		}
	}
}
