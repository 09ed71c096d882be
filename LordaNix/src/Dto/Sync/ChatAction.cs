/*
 * Numbers the changes made to a chat: participants, name, picture, id.
 */
namespace LordaNix.Dto.Sync
{
    public enum ChatAction
    {
        AddParticipant = 0,
        RemoveParticipant = 1,
        ChangeChatName = 2,
        ChangeChatPicture = 3,
        ChangeChatId = 4
    }
}
