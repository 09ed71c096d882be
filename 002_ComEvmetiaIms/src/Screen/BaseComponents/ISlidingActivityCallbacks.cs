namespace Com.Evmetia.Ims.Screen.BaseComponents
{
    /// <summary>
    /// Sliding activity callbacks
    /// </summary>
    public interface ISlidingActivityCallbacks
    {
        /// <summary>
        /// Toggles the menu.
        /// </summary>
        /// <param name="withAnimation"></param>
        void ToggleMenu(bool withAnimation=true);
    }
}
