/*
 * Gathers the internal sub-cores in one place. They cover contacts, chats, messages, files,
 * locking, account, events, chat and message sync, the secure transport queue, time and file
 * restore. For contacts, chats, messages, files and events it returns the full internal
 * interfaces, while IPublicCore exposes the narrower public ones.
 */
using Mono.EvmeTia.Core.BL.Queue;
using Mono.EvmeTia.Core.BL.Transport;

namespace Mono.EvmeTia.Core
{
    public interface ICore
    {
        IContactsCore           ContactCore         { get; }
        IChatsCore              ChatCore            { get; }
        IMessagesCore           MessageCore         { get; }
        IFilesCore              FileCore            { get; }
        ILockCore               LockCore            { get; }
        IAccountCore            AccountCore         { get; }
        IEventCore              EventCore           { get; }

        ISyncChatCore           SyncChatCore        { get; }
        ISyncMessageCore        SyncMessageCore     { get; }
            
        ITransportSecureQueue   SecureTransportQueue{ get; }
        ITimeCore               TimeCore            { get; }
        IFileRestoreCore        FileRestoreCore     { get;   }
    }
}
