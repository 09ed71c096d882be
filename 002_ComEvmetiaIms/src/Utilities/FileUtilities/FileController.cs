/*
 * Lets a fragment pick any file through the system "get content" picker and send a file to a
 * contact's chat. The picker's result returns to the fragment's OnActivityResult with
 * RequestCodeGetFile. Sending first gets or creates the chat for the contact and then sends the
 * file by that chat's id.
 */
using Com.Evmetia.Ims.Utilities.FileUtilities;

using Android.Content;
using Android.Support.V4.App;
using Android.Widget;

namespace Com.Evmetia.Ims.Utilities.FileUtilities
{
    public class FileController : BaseFileController
    {
        /// <summary>
        /// The fragment's OnActivityResult has to match this code to recognise the picked file.
        /// </summary>
        public const int RequestCodeGetFile = 13201;

        public FileController(Fragment fragment)
        {
            this._fragment = fragment;
        }

        public void GetFileGallery()
        {
            try
            {
                Intent intent = new Intent();
                intent.SetType("*/*");
                intent.SetAction(Intent.ActionGetContent);
                CreateChooser(intent, _fragment.GetString(Resource.String.add_file), new Intent[0]);
                _fragment.StartActivityForResult(intent, RequestCodeGetFile);
            }
            catch (ActivityNotFoundException)
            {
                Toast.MakeText(_fragment.Activity, _fragment.GetString(Resource.String.file_explorer_not_found),
                        ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// A chat is created when none exists for the contact, so the file is sent even on first
        /// contact.
        /// </summary>
        public void SendFileByContactId(string path, int contactId)
        {
            Mono.EvmeTia.Core.BL.Models.Chat chat = EvmeTiaApplication.App.Core.Chat.GetOrCreateChatByContactId(contactId);
            EvmeTiaApplication.App.Core.File.SendFile(path, chat.ID);
        }

        private readonly Fragment _fragment;
    }
}
