namespace LordaNix.Communication {
  /// <summary>
  /// Order sets the underlying values; inserting a member shifts everything after it.
  /// </summary>
  public enum ShowTypes {
    Invisible,
    Chat,
    Away,
    Dnd,
    Unavailable,
    Unauthorized,
  }
}
