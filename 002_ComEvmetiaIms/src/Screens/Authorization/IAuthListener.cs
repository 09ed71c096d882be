using System;
using Android.OS;


namespace Com.Evmetia.Ims.Screens.Authorization
{
    /// <summary>
    /// Listener auth events 
    /// </summary>
    public interface IAuthListener
    {  
        /// <summary>
        /// Call when registration completed 
        /// </summary>
        void OnRegistrationFinished();
        /// <summary>
        /// Call when authorization finished
        /// </summary>
        void OnAuthorizationFinished();
        /// <summary>
        /// Open registration edit fragment
        /// </summary>
        /// <param name="regParams">Registration params</param>
        void OnRegistrationEdit(Bundle regParams);
        /// <summary>
        /// Call when registration occurrs an error
        /// </summary>
        /// <param name="errorMessage">Error message</param>
        void OnRegistrationError(string errorMessage);
        /// <summary>
        /// Call when authorization occurrs an error
        /// </summary>
        /// <param name="errorMessage">Error message</param>
        void OnAuthorizationError(string errorMessage);
        /// <summary>
        /// Call when server want to show some hint
        /// </summary>
        void OnShowHint(string hint);
        
        /// <summary>
        /// Hands an action to the listener, which decides how and when it runs.
        /// </summary>
        void DoWorkAction(Action action);

        /// <summary>
        /// Removes the view that blocks input while authorization work runs.
        /// </summary>
        void RemoveBlockView();
    }
}
