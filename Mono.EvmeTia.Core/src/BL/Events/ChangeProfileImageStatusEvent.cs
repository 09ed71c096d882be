/*
 * Event carrying a status flag and an image id. ToString supplies the text that EventBus.Publish
 * writes to the console for these args.
 */
namespace Mono.EvmeTia.Core.BL.Events
{
    public class ChangeProfileImageStatusEvent : CryEvent<ChangeProfileImageStatusEventArgs>
    {
    }

    public class ChangeProfileImageStatusEventArgs : ICryEventArgs
    {
        #region Properties

        public bool Status { get; set; }
        public string ImageId { get; set; }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return $"Status: {Status}, ImageId: {ImageId}";
        }

        #endregion
    }
}
