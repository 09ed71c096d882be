/*
 * Application exception carrying an integer error code, passed with either a message or an inner
 * exception to AdrException. ErrorCodes lists the codes in use.
 */
using Brunet.Util;
using System;

namespace LordaNix.Cry
{
  public class ServiceException : AdrException
  {
      public ServiceException(int errorCode, string message) : base(errorCode, message) { }
      public ServiceException(int errorCode, Exception innerException) : base(errorCode, innerException) { }

      /// <summary>
      /// The codes are static readonly fields rather than constants, so they cannot be used as case
      /// labels in a switch.
      /// </summary>
      public class ErrorCodes
      {
          public static readonly int AccountNotFound = 1;
          public static readonly int Forbiden = 30;
          public static readonly int IncorrectPassword = 31;
          public static readonly int IncorrectIncomingData = 2;
          public static readonly int EmailAlreadyExist = 3;
          public static readonly int IncorrectPin = 4;
          public static readonly int VersionMissmatch = 5;
          public static readonly int ClientVersionNotSupported = 6;
          public static readonly int NetworkUnreachable = 201;
          public static readonly int NetworkProblem = 202;
          public static readonly int FileAlreadyExsist = 101;
      }
  }
}
