/*
 * Callbacks from the sliding menu for navigation by screen id and for contact profile, confirm and
 * decline actions.
 */
using Mono.EvmeTia.Core.BL.Models;


namespace Com.Evmetia.Ims.Screens.SlideMenu
{
    public interface ISlidingMenuCallback
    {
        void NavigateToScreen(int screenId);
        void OpenProfile(Contact contact);
        void ConfirmContact(Contact contact);
        void DeclineContact(Contact contact);
    }
}
