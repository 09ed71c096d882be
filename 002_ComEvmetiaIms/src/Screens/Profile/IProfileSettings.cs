/*
 * Contract for a profile settings page, which is initialized with a contact and saved state and
 * exposes a view and title. It applies changes through a completion callback and is notified when
 * closed.
 */
using System;
using Android.OS;
using Android.Views;
using Mono.EvmeTia.Core.BL.Models;


namespace Com.Evmetia.Ims.Screens.Profile
{
    interface IProfileSettings
    {
        void Init(Contact contact, Bundle savedInstanceState);
        void OnSaveInstanceState(Bundle outState);
        View Contet { get; }
        string Title { get; }
        void Apply(Action callback);
        void OnClosed();
    }
}
