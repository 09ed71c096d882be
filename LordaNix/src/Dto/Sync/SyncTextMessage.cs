namespace LordaNix.Dto.Sync {
  // Base class is used to hash comparison.
  public class SyncTextMessage : SyncMessageShort {
    
    public MessageStatus MessageStatus { get; set; }
    public byte MessageVersion { get; set; }
  }
}
