/*
 * Class with no members at all; only its type carries meaning.
 */
namespace LordaNix.Dto.Sync {
  public class ChatParticipants {
  }
}
