/*
 * Declares the account operations that a client core exposes on top of its transport contract, and
 * makes the core disposable. These cover sign-in with an existing container or on a new device,
 * sign-up, and password checks and container re-encryption through a container config file. They
 * also cover profile, status, hint, PIN and confirmation-code calls, user construction and country
 * lookups. Each of the three calls that open an account session takes a device-info map, a
 * container FileInfo and a two-string callback for the local database.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;

using LordaNix.Cry;
using LordaNix.Communication;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.DL;

using Mono.EvmeTia.Core;
using Mono.EvmeTia.Core.DAL;
using Mono.EvmeTia.Core.Utilities;
using Mono.EvmeTia.Core.BL.Bean;

using SQLite;



namespace Mono.EvmeTia.Core
{
    public interface IAccountPublicCore : ITransportCore, IDisposable
    {   
		/// <summary>
		/// Returns a pair of user info and a bool, whereas the new-device and sign-up calls return
		/// the UserInfo alone.
		/// </summary>
		Tuple<UserInfo, bool> SignInWithContainer (string login, string password, FileInfo containerLocation, Dictionary<string, string> deviceInfo, Action<string, string> openDbAction);

        void SetStatus (ShowTypes type);

		/// <summary>
		/// Same as SignInWithContainer but also takes a PIN. The action is called to open the local database.
		/// </summary>
		UserInfo SignInOnNewDevice (string login, string password, int pin, Dictionary<string, string> deviceInfo, Action<string, string> openDbAction, FileInfo containerLocation);

		/// <summary>
		/// Takes createDbAction where the sign-in calls take openDbAction, and adds email and hint
		/// to the login, password, PIN and device inputs.
		/// </summary>
		UserInfo SignUp(string username, string pass, int pin, string email, string hint, Dictionary<string,string> deviceInfo, Action<string, string> createDbAction, FileInfo containerLocation);

        bool IsPasswordValid(string password, FileInfo cryptoContainerConfigFile);

        string GetContainerPasswordByConfig(string password, FileInfo cryptoContainerConfigFile);

        void EncryptContainerAndWriteByConfig(string password, FileInfo cryptoContainerConfigFile, Container container);

        int GeneratePin();

        Profile GetProfile ();

		void SaveProfile(Profile newProfile);

        bool ChangePassword(string oldPass, string newPass, FileInfo encryptedContainerInfo);

        string GetHint(string email, int pin);

        void SendContactsBook(IList<string> dirtyPhoneBook);

        bool UpdateHint(string hint);

        bool SendPinOnEmail(string email);

        void SendConfirmationCodeToMe ();

        void SendConfirmationCode (string confirmationCode);
        void UpdatePin(int newPin);
        int GetPin();

        void UpdateProfile(string name, string email, string phone, string countryCode = null);

        /// <summary>
        /// This overload adds success and error callbacks. countryCode is optional in both
        /// overloads, so a call that gives only name, email and phone binds to the overload above.
        /// </summary>
        void UpdateProfile(string name, string email, string phone, Action<bool> onSuccess, Action<Exception> onError, string countryCode = null);

        CryUser CreateUser(ShowTypes status, int rosterVersion, string nodeConfig);

        /// <summary>
        /// rosterVersion defaults to 0 here, while CreateUser requires it together with a node
        /// configuration string.
        /// </summary>
        CryUser GetStoredCryUser(ShowTypes status, int rosterVersion = 0);

        string GetDialCountryCodeForUser(string shortName, string countryName);

        List<Tuple<string, string>> GetCountries();

        bool CheckClientVersion(string clientVersion);

        List<Tuple<string, string, string>> GetCountriesFull();

        bool ValidateEmail (string email);

    }
}
