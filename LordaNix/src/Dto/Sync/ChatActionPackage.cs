/*
 * Pairs a ChatAction with its payload dictionary; only settable properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LordaNix.Dto.Sync {
  public class ChatActionPackage {
    public ChatAction Action { get; set; }
    public IDictionary Data { get; set; }
  }
}
