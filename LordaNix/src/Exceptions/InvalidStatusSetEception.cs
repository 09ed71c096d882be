/*
 * Rejects a ShowTypes value; for example, Busy gives "Busy status can't set for user by client."
 */
using System;
using LordaNix.Communication;

namespace LordaNix.Exceptions {

  public class InvalidStatusSetEception : InvalidOperationException {
    public InvalidStatusSetEception(ShowTypes invalidStatus) : base(String.Format("{0} status can't set for user by client.", invalidStatus)) { }
  }
}
