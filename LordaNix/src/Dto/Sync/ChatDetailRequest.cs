/*
 * Plain holder pairing a requesting user id with an int chat id.
 */
namespace LordaNix.Dto.Sync {
  public class ChatDetailRequest {
    public long Requestor { get; set; }
    public int ChatId { get; set; }
  }
}
