using Android.Views;
using Com.Evmetia.Ims.Screens.Wrappers;

namespace Com.Evmetia.Ims
{

    /// <summary>
    /// Interface, which using by swipe list
    /// </summary>
    public interface ISwipable
    {
        #region Methods

        /// <summary>
        /// Animation is finish
        /// </summary>
        void OnAnimationFinished(int pos, bool isClosed);

        /// <summary>
        /// View on position - animated 
        /// </summary>
        void OnViewAnimated(int position, int state, BaseViewWrapper wrapper);
        
        /// <summary>
        /// Animate view
        /// </summary>
        void AnimateView(int position, View swypedView, BaseViewWrapper wrapper);

        /// <summary>
        /// Close opened element
        /// </summary>
        /// <param name="withAnimation">Animation flag</param>
        void CloseOpenedElement(bool withAnimation);

        /// <summary>
        /// Reset actual position to undefined
        /// </summary>
        void ResetOpenedPosition();
        
        /// <summary>
        /// Reset list states
        /// </summary>
        void ResetList();

        #endregion
    }
}
