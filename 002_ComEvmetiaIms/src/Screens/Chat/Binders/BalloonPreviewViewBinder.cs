/*
 * Shows a file message as a preview balloon. The constructor inflates a stub into a BalloonView,
 * wires up its control and cancel clicks, and removes the padding and background of the shared
 * balloon content. Bind passes the file to the BalloonView. It loads an image preview through the
 * app's image loader when the file is an image with a path and its status allows it; otherwise it
 * clears the bitmap. It also drops the adapter's progress entry once the file reaches a finished
 * status. Each click handler sets the message's FileStatus, calls an adapter callback, then calls
 * NotifyDataSetChanged so the list rebinds with the new state.
 */
using System;
using Android.Graphics.Drawables;
using Android.Views;
using Com.Evmetia.Ims.Screens.Chat.Adapters;
using Com.Evmetia.Ims.Screens.Chat.Binders.Element;
using Com.Evmetia.Ims.Screens.Chat.Binders.Settings;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Utilities.PhotoUtils;
using LordaNix.Cry.Events;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Models.Extras;

namespace Com.Evmetia.Ims.Screens.Chat.Binders
{
    public class BalloonPreviewViewBinder : BalloonViewBinder
    {
        private ViewStub _balloonImagePreviewStub;
        private BalloonView _balloonView;

        public BalloonPreviewViewBinder(View view, ChatMessagesAdapter adapter)
            : base(view, adapter)
        {
            _balloonImagePreviewStub = view.FindViewById<ViewStub>(Resource.Id.view_chat_balloon_preview_stub);
            // The stub is inflated once, in the constructor. If the inflated root is not a
            // BalloonView, the as cast gives null and the next line throws.
            _balloonView = _balloonImagePreviewStub.Inflate() as BalloonView;
            _balloonView.ControlClickAction += OnControlClick;
            _balloonView.CancelClickAction += OnCancelClick;
            _balloonContent.SetPadding(0, 0, 0, 0);
            _balloonContent.SetBackgroundDrawable(null);
            (_balloonContent.Parent as View).SetPadding(0, 0, 0, 0);
        }

        /// <summary>
        /// Acts on whatever _currentElement holds at click time. It marks the file REDIRECTED
        /// before asking the adapter to confirm the download.
        /// </summary>
        public void OnControlClick()
        {
            _currentElement.CurrentMessage.FileStatus = FileStatusType.REDIRECTED;
            _adapter.OnConfirmDownloadFile(_currentElement.CurrentMessage.ID, _currentElement.CurrentMessage.MessageInfId);
            _adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// For the user's own message the status becomes COMPLETED and the send is declined. For an
        /// incoming message it becomes WAS_AWAY and the download is declined, with the sender
        /// passed along.
        /// </summary>
        public void OnCancelClick()
        {
            if (_currentElement.IsCurrentMessageMy)
            {
                _currentElement.CurrentMessage.FileStatus = FileStatusType.COMPLETED;
                _adapter.OnDeclineSendFile(_currentElement.CurrentMessage.ID);
            }
            else
            {
                _currentElement.CurrentMessage.FileStatus = FileStatusType.WAS_AWAY;
                _adapter.OnDeclineDownloadFile(_currentElement.CurrentMessage.ID, _currentElement.CurrentMessage.From);
            }
            _adapter.NotifyDataSetChanged();
        }

        public override void Bind(ChatBinderElement binderElement, ChatBinderSettings settings)
        {
            base.Bind(binderElement, settings);

            // Assumes every message bound here is a MessageExtaItem. Any other type makes the as
            // cast give null, and reading File then throws.
            var file = (binderElement.CurrentMessage as MessageExtaItem).File;
            _balloonView.SetFile(file);

            // Own images always load. Incoming images load only when the status is not STOPPED,
            // REDIRECTED or CONFIRMED. For example, an incoming image in REDIRECTED gets its
            // bitmap cleared instead.
            if (file.MimeType == File.InternalMimeType.Image && !string.IsNullOrEmpty(file.Path)
                && (binderElement.IsCurrentMessageMy ||
                    (binderElement.CurrentMessage.FileStatus != FileStatusType.STOPPED &&
                     binderElement.CurrentMessage.FileStatus != FileStatusType.REDIRECTED &&
                     binderElement.CurrentMessage.FileStatus != FileStatusType.CONFIRMED)))
            {
                // Item1 and Item2 of ChatBalloonMaxSize go in as the preview's width and height,
                // in PreviewRequest's parameter order.
                EvmeTiaApplication.App.ImageLoader.LoadImage(ImageRequestBuilder.PreviewRequest(file.Path, file.Name, EvmeTiaApplication.App.ChatBalloonMaxSize.Item1, EvmeTiaApplication.App.ChatBalloonMaxSize.Item2).Build(), _balloonView, false);
            }
            else
            {
                // Clearing keeps an image from an earlier bind from showing on a non-image or
                // held-back file.
                _balloonView.SetImageBitmap(null);
            }

            // At COMPLETED, WAS_AWAY, NOT_FOUND or DECLINED the transfer has ended, so the
            // adapter's progress entry for this message ID is removed.
            if(binderElement.CurrentMessage.FileStatus == FileStatusType.COMPLETED
                || binderElement.CurrentMessage.FileStatus == FileStatusType.WAS_AWAY
                || binderElement.CurrentMessage.FileStatus == FileStatusType.NOT_FOUND
                || binderElement.CurrentMessage.FileStatus == FileStatusType.DECLINED)
            {
                if (_adapter.MessageFileProgresses.ContainsKey(binderElement.CurrentMessage.ID))
                {
                    _adapter.MessageFileProgresses.Remove(binderElement.CurrentMessage.ID);
                }
            }
        }
        
        protected override BalloonType Type
        {
            get { return BalloonType.FilePreview; }
        }
    }
}
