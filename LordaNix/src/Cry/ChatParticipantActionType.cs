/*
 * Participant action codes 1 to 3, with ActionDeclined and Add as aliases.
 */
namespace LordaNix.Cry {
  public enum ChatParticipantActionType {
    Added = 1,
    Removed = 2,
    Blocked = 3,
    ActionDeclined = Removed,
    Add = Added
  }
}
