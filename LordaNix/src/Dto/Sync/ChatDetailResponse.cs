/*
 * Plain holder pairing an owner id with a ChatTO of chat details.
 */
namespace LordaNix.Dto.Sync {
  public class ChatDetailResponse {
    public long Owner { get; set; }

    public ChatTO ChatDetails { get; set; }
  }
}
