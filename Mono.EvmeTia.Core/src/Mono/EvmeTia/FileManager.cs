/*
 * Links file transfers to the local database and the peer transport. An outgoing send or an
 * incoming download creates or updates a File record tied to a file-type Message through
 * MessageInfId, and the network work is queued on the core's secure transport queue rather than
 * run inline. Status reports from the transport client's OnFileStatusChange event are matched back
 * to the stored message by hash, saved to both records and republished on the EventBus.
 * RegisterTransport must run before SendImage, GetImage or any status event, since those use
 * _transport directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LordaNix.Cry;
using LordaNix.Cry.Events;
using Mono.EvmeTia.Core;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Factory;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.DAL;
using File = Mono.EvmeTia.Core.BL.Models.File;

namespace Mono.EvmeTia
{
    internal class FileManager : IFilesCore, IFilesPublicCore, ITransportCore, IDisposable
    {
        private ICore _core;
        private Dao _dao;
        private CryTransport _transport;
        private IMessageFactory _outgoingMessageFactory;
        /// <summary>
        /// Guards the duplicate lookup and the saves in OnFileMessageArrive, so two arrivals of the
        /// same message on different threads cannot both pass the check before either is saved.
        /// </summary>
        private readonly object _syncIncomingFiles = new object();

        public FileManager(ICore core, Dao dao)
        {
            _core = core;
            _dao = dao;
            _outgoingMessageFactory = new OutgoingMessageFactory();
        }

        #region Implementation of ITransportCore

        public void RegisterTransport(CryTransport transport)
        {
            _transport = transport;
            // Removed again in UnregisterTransport, which reads _transport.Client, so that call
            // must come while the same transport is still held.
            _transport.Client.OnFileStatusChange += OnFileStatusChanged;
        }

        public void UnregisterTransport()
        {
            _transport.Client.OnFileStatusChange -= OnFileStatusChanged;
            _transport = null;
        }

        #endregion

        #region Implementation of IFilesPublicCore

        public string SendImage(byte[] data)
        {
            return _transport.UpdateUserImage(data);
        }

        public Tuple<string, byte[]> GetImage(long userId, string currentImageId)
        {
            return _transport.GetUserImage(userId, currentImageId);
        }

        #endregion

        #region Implementation of IFilesCore

        /// <summary>
        /// The file is saved first so that its ID can be copied into msg.MessageInfId. The message
        /// is saved next, then subscribers are told through MessagePreSendEvent, and only then is
        /// the send queued. The message is returned before the transfer has run.
        /// </summary>
        public Message SendFile(string path, int chatId)
        {
            var chat = _dao.Chat.GetChatById(chatId, true);
            if (chat == null)
            {
                throw new Exception(string.Format("Chat not found! id = {0}", chatId));
            }
            var f = new FileInfo(path);
            if (!f.Exists)
            {
                throw new Exception(string.Format("File not found exception: {0}", path));
            }
            var file = new File()
                {
                    Name = f.Name,
                    Length = f.Length,
                    IsSendByMe = true,
                    Path = path,
                    DownloadStatus = FileStatusType.Start,
                    Progress = 0,
                };
            _dao.File.Save(file);
            var msg = _outgoingMessageFactory.CreateP2PMessage(file.Name, 0, false, chat.ID, _core.TimeCore.GetDateTime());
            msg.MessageInfId = file.ID;
            msg.Type = (int)MessageType.File;
            msg.FileStatus = FileStatusType.Start;
            _dao.Message.Save(msg);
            EventBus.Publish<MessagePreSendEvent, MessagePreSendEventArgs>(new MessagePreSendEventArgs()
                {
                    Message = msg,
                    Chat = chat,
                    File = file,
                });
            // The lambda captures msg, file and chat, so the queued action sends the same objects
            // that were saved above, whenever the queue runs it.
            _core.SecureTransportQueue.QueueP2PAction(t =>
                {
                    t.SendFileMessage(msg, file, chat);
                }
            , "SendFileMessage from FileManager", true);
            return msg;
        }

        public File GetFile(int fileId)
        {
            return _dao.File.Get(entity => entity.ID == fileId);
        }

        /// <summary>
        /// Returns false for a null file or for one whose ID has no stored record, so this only
        /// updates and never inserts. On success the passed object is saved as given, not merged
        /// with the stored copy.
        /// </summary>
        public bool UpdateFile(File file)
        {
            if (file == null)
            {
                return false;
            }
            var fileFromDb = GetFile(file.ID);
            if (fileFromDb == null)
            {
                return false;
            }
            _dao.File.Save(file);
            return true;
        }

        /// <summary>
        /// Checks run in order: path, message, type, then sender contact, each throwing before
        /// anything is opened or saved.
        /// </summary>
        public void DownloadFile(int messageId, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new Exception("Path, where the file would be stored, could not be null or empty.");
            }
            var msg = _dao.Message.Get(entity => entity.ID == messageId);
            if (msg == null)
            {
                throw new Exception("Message not found.");
            }
            if (msg.Type != (int)MessageType.File)
            {
                throw new Exception("It is not a file massage.");
            }
            var contact = _dao.Contact.Get(entity => entity.ID == msg.From);
            if (contact == null)
            {
                throw new Exception("Contact not found for file download.");
            }
            try
            {
                // Opening the stream comes first, so an IOException here becomes a
                // ServiceException with the FileAlreadyExsist code before any record changes. The
                // 256*1024 gives a 262144-byte buffer, and the stream is handed open to the queued
                // download.
                var outputStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None,
                                                  256*1024);
                var fileName = Path.GetFileName(path);
                var file = _dao.File.Get(entity => entity.ID == msg.MessageInfId);
                // If the chosen file name differs from the message text, the message text is
                // renamed to match. For example, message "report.pdf" saved to
                // C:\tmp\report(1).pdf becomes "report(1).pdf", and the File record takes the same
                // name.
                if (fileName != null && !fileName.Equals(msg.Msg))
                {
                    msg.Msg = fileName;
                }
                // PullQuery is stored on both the message and the file before queuing, so the
                // saved state shows the request before the transport starts.
                msg.FileStatus = FileStatusType.PullQuery;
                _dao.Message.Save(msg);
                file.DownloadStatus = msg.FileStatus;
                file.Path = path;
                file.Name = fileName;
                _dao.File.Save(file);
                _core.SecureTransportQueue.QueueP2PAction(t =>
                    {
                        t.DownloadFile(msg, contact, file.Length, outputStream);
                    }
                , "DownloadFile", true);
            }
            catch (IOException ex)
            {
                throw new ServiceException(ServiceException.ErrorCodes.FileAlreadyExsist, ex.Message);
            }
        }

        /// <summary>
        /// Both the message and its file are marked Failed before the cancel is queued.
        /// </summary>
        public void CancelFileDownload(int messageId, int contactId)
        {
            var msg = _dao.Message.Get(entity => entity.ID == messageId);
            if (msg == null)
            {
                throw new Exception("Message not found. id = " + messageId);
            }
            if (msg.Type != (int)MessageType.File)
            {
                throw new Exception("It is not a file massage." + msg);
            }

            msg.FileStatus = FileStatusType.Failed;
            _dao.Message.Save(msg);
            var file = _dao.File.Get(entity => entity.ID == msg.MessageInfId);
            file.DownloadStatus = msg.FileStatus;
            _dao.File.Save(file);
            Contact contact = null;
            // A contactId of 0 skips the lookup, and the transport then receives a null contact.
            if (contactId != 0)
            {
                contact = _dao.Contact.Get(entity => entity.ID == contactId);
            }
            var chat = _dao.Chat.GetChatById(msg.ChatId, true);
            _core.SecureTransportQueue.QueueP2PAction(tr =>
                {
                    tr.CancelFileDownload(msg, contact, chat);
                }
            , "CancelFileDownload", true);
        }

        /// <summary>
        /// A stored message with the same MsgHashCode counts as a duplicate only if its Time is
        /// also equal. The same hash with a different time is stored as a new message.
        /// </summary>
        public void OnFileMessageArrive(Message msg, long length, Chat chat, bool isNewChat)
        {
            File file = null;
            lock (_syncIncomingFiles)
            {
                var msgFromDb = _dao.Message.Get(m => m.MsgHashCode == msg.MsgHashCode);
                if (msgFromDb != null)
                {
                    if (msgFromDb.Time.Equals(msg.Time))
                    {
                        Console.WriteLine("File message duplication! [Name: {0}] Ignore.", msg.Msg);
                        return;
                    }
                }
                // The ChatId from the chat argument replaces whatever the arriving message
                // carried, before the message is saved.
                msg.ChatId = chat.ID;
                file = new File
                    {
                        DownloadStatus = msg.FileStatus,
                        Length = length,
                        Name = msg.Msg,
                        Progress = 0,
                    };
                _dao.File.Save(file);
                msg.MessageInfId = file.ID;
                _dao.Message.Save(msg);
            }
            // Published outside the lock, so subscribers never run while _syncIncomingFiles is
            // held. It is skipped entirely for an ignored duplicate.
            EventBus.Publish<MessageAriveEvent, MessageArivedEventArgs>(new MessageArivedEventArgs()
                {
                    Message = msg,
                    Chat = chat,
                    File = file,
                });
        }
        /// <summary>
        /// The event's FileHash is compared with the message's MsgHashCode, and events for an
        /// unknown hash are dropped without publishing. A Start status is only republished, not
        /// saved.
        /// </summary>
        public void OnFileStatusChanged(FileEventArgs fileEventArgs)
        {
            var msg = _dao.Message.Get(item => item.MsgHashCode == fileEventArgs.FileHash);
            if (msg == null)
            {
                return;
            }
            if (fileEventArgs.Status != FileStatusType.Start)
            {
                var file = _dao.File.Get(entity => entity.ID == msg.MessageInfId);
                // PauseTimeout is set only on the change into PauseQuery, so repeated PauseQuery
                // events keep the time of the first one.
                if (file.DownloadStatus != fileEventArgs.Status)
                {
                    if (fileEventArgs.Status == FileStatusType.PauseQuery)
                    {
                        file.PauseTimeout = DateTime.UtcNow;
                    }
                }
                file.DownloadStatus = fileEventArgs.Status;
                file.Progress = fileEventArgs.Percent;
                file.DownloadStatus = fileEventArgs.Status;
                _dao.File.Save(file);
                msg.FileStatus = fileEventArgs.Status;
                _dao.Message.Save(msg);
            }
            // ChatID comes from the stored message, since the transport event carries only the
            // hash.
            EventBus.Publish<MessageFileStatusChangedEvent, MessageFileStatusChangedEventArgs>(new MessageFileStatusChangedEventArgs
                {
                    MessageHash = fileEventArgs.FileHash,
                    Status = fileEventArgs.Status,
                    TransmissionLength = fileEventArgs.TransmissionLength,
                    Progress = fileEventArgs.Percent,
                    Speed = fileEventArgs.SpeedPerSecond,
                    ChatID = msg.ChatId
                });
        }

        /// <summary>
        /// An empty list yields no files.
        /// </summary>
        public IEnumerable<File> GetFilesByIds(IList<int> filesIds)
        {
            return _dao.File.GetMany(entity => filesIds.Contains(entity.ID));
        }

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Releases nothing; the status handler is removed only by UnregisterTransport.
        /// </summary>
        public void Dispose()
        {
            
        }

        #endregion
    }
}
