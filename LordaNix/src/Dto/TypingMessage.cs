/*
 * Typing state, optionally tied to a chat: the state goes as a byte under t, and the chat Guid
 * goes under g only when set.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto {
  public class TypingMessage : ICrySerializable {
    public enum IsTypingType { Typing, StopTyping, Erase, Clear = StopTyping, NotTyping = StopTyping }

    public IsTypingType Type { get; set; }

    public Guid? ChatGuid { get; set; }

    public void FromDictionary(IDictionary d) {
      // Enum.ToObject takes the boxed value as it is here, so any integral type is accepted, not
      // just byte.
      Type = (IsTypingType)Enum.ToObject(typeof(IsTypingType), d["t"]);
      if(d.Contains("g")) {
        ChatGuid = new Guid((byte[])d["g"]);
      }
    }

    public IDictionary ToDictionary() {
      var result = new ListDictionary {{"t", (byte) Type}};
      if(ChatGuid != null) {
        result.Add("g", ChatGuid.Value.ToByteArray());
      }
      return result;
    }
  }
}
