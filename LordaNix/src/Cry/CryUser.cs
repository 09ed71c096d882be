using System;
using Brunet.Applications;
using LordaNix.Communication;

namespace LordaNix.Cry
{
    /// <summary>
    /// The local account the node runs for: its id, RSA key (CSP blob with the private part),
    /// signed certificate (DER) and node configuration, plus the state the node keeps for it.
    /// </summary>
    public class CryUser
    {
        #region Public properties.

        public long UserId { get; private set; }

        public byte[] Key { get; set; }

        public byte[] Certificate { get; set; }

        public NodeConfig NodeConfig { get; private set; }

        public ShowTypes Status { get; set; }

        public int RosterVersion { get; set; }

        public int DeviceType { get; set; }

        public string ClientAppVersion { get; set; }

        /// <summary>
        /// Set when the node goes to sleep and waits for push notifications.
        /// </summary>
        public bool InPushMode { get; set; }

        #endregion Public properties.

        /// <summary>
        /// Result of a profile image change: success, the new image id, the error.
        /// </summary>
        public event Action<bool, string, Exception> ImageChange;

        public CryUser(long userId, byte[] key, byte[] certificate, NodeConfig nodeConfig)
        {
            UserId = userId;
            Key = key;
            Certificate = certificate;
            NodeConfig = nodeConfig;
            Status = ShowTypes.Chat;
        }

        public void OnImageChange(bool success, string imageId, Exception ex)
        {
            var handler = ImageChange;
            if (handler != null) handler(success, imageId, ex);
        }

        public override string ToString()
        {
            return string.Format("UserId: {0}, Status: {1}, RosterVersion: {2}, DeviceType: {3}, InPushMode: {4}", UserId, Status, RosterVersion, DeviceType, InPushMode);
        }
    }
}
