namespace Mono.EvmeTia.Core.BL.Models
{
    /// <summary>
    /// How a chat treats removed messages: Full marks them deleted and tells the peers, Local
    /// only drops the rows on this device. Stored as an integer in Chat.
    /// </summary>
    public enum ChatMode
    {
        Full = 0,
        Local = 1
    }
}
