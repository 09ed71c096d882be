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
    Busy = 6,
    Inactive = 7,
    /// <summary>
    /// Sent with an Unavailable presence when only one device of the user goes away: the address
    /// is dropped and the user's shown status stays.
    /// </summary>
    Off = 8,
    // Other names callers use for the same values.
    Online = Chat,
    Available = Chat,
    NotVisible = Invisible,
    DND = Dnd,
    Offline = Unavailable,
    NotBoth = Unauthorized,
  }
}
