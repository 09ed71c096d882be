/*
 * Resumes interrupted peer-to-peer file transfers and expires ones that stay paused too long. When
 * a transport is registered it first resets in-progress records and marks stale pauses as errors,
 * then subscribes to the client's restore events. Either side starts the handshake with a
 * CanRestoreRequest, and the side that owns the file answers with a CanRestoreResponse. The
 * receiver then either restarts from zero or sends a CRC of its partial file. The owner checks
 * that CRC against the same prefix of its copy, and the receiver asks for the file from the agreed
 * offset, which the owner streams back. The shared `_transport` reference is checked under
 * `_sync`, and every status change is saved through `_dao` and published on the `EventBus`.
 */
using System;
using System.Linq;
using LordaNix.Communication;
using LordaNix.Cry.Events;
using LordaNix.Cry.Senders;
using LordaNix.Dto;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Managers;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Queue;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.DAL;
using Action = System.Action;

namespace Mono.EvmeTia.Core.BL.Managers
{
    public class FileRestoreManager : IFileRestoreCore, ITransportCore, IDisposable
    {
        /// <summary>
        /// Compared with each file's PauseTimeout: a file whose PauseTimeout lies 13 hours before
        /// now falls at or before the cutoff of now minus 720 minutes and is expired, while one 2
        /// hours old is still eligible for restore.
        /// </summary>
        private const int FileInPauseTimeoutMinutes = 60 * 12; // 720min.  12Hour.    

        /// <summary>
        /// Held while `_transport` is null-checked and queried for an output state, so that the
        /// check and the start of a download happen as one step with respect to other locked
        /// sections.
        /// </summary>
        private readonly object _sync = new object();
        private ICore _core;
        private Dao _dao;
        private CryTransport _transport;

        public FileRestoreManager(ICore core, Dao dao)
        {
            _core = core;
            _dao = dao;
        }

        /// <summary>
        /// Database cleanup runs before any handler is attached, so restore events only ever see
        /// records that were already reset and expired. Both FileStateRemoved handlers are
        /// attached: one handles paused incoming transfers, the other handles removals that are not
        /// paused.
        /// </summary>
        public void RegisterTransport(CryTransport transport)
        {
            _transport = transport;

            ResetInProgressFiles();
            RemoveTimeoutedPauseState();

            _transport.Client.FileStateRemoved += OnFileStateRemoved;
            _transport.Client.FileStateRemoved += OnFileStateRemovedWhenFinished;
            _transport.Client.OnCanRestoreRequest += OnCanRestoreRequest;
            _transport.Client.OnCanRestoreResponse += OnCanRestoreResponse;       
            _transport.Client.OnCheckCRC += OnCheckCrc;
            _transport.Client.OnCheckCRCResponse += OnCheckCrcResponse;
            _transport.Client.OnRestoreFileTransfer += OnRestoreFileTransfer;
        }

        /// <summary>
        /// Handlers are removed exactly as they were added. Nulling `_transport` makes the null
        /// checks in OnFileStateRemoved, DownloadRestore and OnRestoreFileTransfer stop any further
        /// restore work.
        /// </summary>
        public void UnregisterTransport()
        {
            _transport.Client.FileStateRemoved -= OnFileStateRemoved;
            _transport.Client.FileStateRemoved -= OnFileStateRemovedWhenFinished;
           _transport.Client.OnCanRestoreRequest -= OnCanRestoreRequest;
            _transport.Client.OnCanRestoreResponse -= OnCanRestoreResponse;
            _transport.Client.OnCheckCRC -= OnCheckCrc;
            _transport.Client.OnCheckCRCResponse -= OnCheckCrcResponse;
            _transport.Client.OnRestoreFileTransfer -= OnRestoreFileTransfer;

            _transport = null;
        }

        private void ResetInProgressFiles()
        {
            _dao.File.ResetInProgressStatuses();
            _dao.Message.ResetInProgressMessages();
        }

        /// <summary>
        /// Expires every Paused file whose PauseTimeout is at or before now minus
        /// FileInPauseTimeoutMinutes, using the same cutoff as CheckUncompletedFileTransfer.
        /// </summary>
        private void RemoveTimeoutedPauseState()
        {
            var timeout = DateTime.UtcNow.Subtract(TimeSpan.FromMinutes(FileInPauseTimeoutMinutes));

            var files = _dao.File.GetMany(f => (int)f.DownloadStatus == (int)FileStatusType.Paused &&
                                               f.PauseTimeout <= timeout);

            foreach (var file in files)
            {
                ProcessFileTransmissionError(file);
            }
        }

        /// <summary>
        /// Marks the file and its message as Error, saves both and publishes the status change. The
        /// message is found by matching its MessageInfId to the file ID when the caller does not
        /// pass one. If no message exists, nothing is changed and the file record keeps its old
        /// status.
        /// </summary>
        private void ProcessFileTransmissionError(File file, Message message = null)
        {
            Console.WriteLine("ProcessFileTransmissionError: try to cansel transmission: [FileName: {0}, PausedTime: {1}, Waiting time: {2} min]", file.Name, file.PauseTimeout, (DateTime.UtcNow - file.PauseTimeout).TotalMinutes);
            if (message == null)
            {
                message = _dao.Message.Get(m => m.MessageInfId == file.ID);
            }

            if (message == null)
            {
                Console.WriteLine("ProcessFileTransmissionError: file without message!!! [fileName: {0}, id: {1}] ", file.Name, file.ID);
                return;
            }

            file.DownloadStatus = FileStatusType.Error;
            message.FileStatus = FileStatusType.Error;

            _dao.File.Save(file);
            _dao.Message.Save(message);

            EventBus.Publish<MessageFileStatusChangedEvent, MessageFileStatusChangedEventArgs>(new MessageFileStatusChangedEventArgs
            {
                MessageHash = message.MsgHashCode,
                Status = FileStatusType.Error,
                ChatID = message.ChatId
            });

            //Отменяем загрузку файла, если кончился лимит, и мы получатели.
            if (file.IsSendByMe)
                return;

            // Only the receiver reaches this point, so only the partial download is deleted and
            // the sender's source file is kept; any exception from the delete is ignored.
            try
            {
                Console.WriteLine("Process file pause state: timeout [{0}, PausedTime: {1}, Now: {2}]", file.Path, file.PauseTimeout, DateTime.UtcNow);
                System.IO.File.Delete(file.Path);
            }
            catch { }
        }

        public void Dispose()
        {
        }

        /// <summary> 
        /// Отправка CanRestoreRequest для продолжения загрузки, в случае прерывания передачи файла по таймауту
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="transmitionFileStateArgs"></param>
        private void OnFileStateRemoved(object sender, TransmitionFileStateArgs transmitionFileStateArgs)
        {
            //Только если получатель
            if (transmitionFileStateArgs.Direction != TransmitionFileStateArgs.TransmitionDirection.Incoming
                || transmitionFileStateArgs.FileStatus != FileStatusType.Paused)
                return;


            //Если файл еще паузит
            lock (_sync)
            {
                // If an output state still exists for this hash, the transfer is already running
                // again, so no request is sent.
                if (_transport == null || _transport.Client.IsOutputStateExist(transmitionFileStateArgs.FileHash))
                    return;
            }

            // A request is sent only when the peer is stored as a contact and is Online or Busy,
            // because a restore cannot be negotiated with an absent peer.
            var contact = _dao.Contact.Get(c => c.UserId == transmitionFileStateArgs.UserId);
            if (contact == null || (contact.Status != ShowTypes.Online && contact.Status != ShowTypes.Busy))
                return;

            Console.WriteLine("Send can restore request (Receiver from outputState release). [FileHash: {0}]", transmitionFileStateArgs.FileHash);

            // Passes false as the owner flag because this side is the receiver; the sender's
            // OnCanRestoreRequest then answers with a CanRestoreResponse.
            _core.SecureTransportQueue.QueueP2PAction(tr =>
            {
                tr.Client.SendCanRestoreRequest(transmitionFileStateArgs.FileHash, contact.UserId, false);
            }, "Send CanRestore Request.", true);
        }

        /// <summary>
        /// We can not add this handler to outputStateDictionary, event if file transmission is finished. 
        /// Raise it manually after response from Sender
        /// </summary>
        private  void OnFileStateRemovedWhenFinished(object sender, TransmitionFileStateArgs e)
        {
            // Paused removals are handled by OnFileStateRemoved, so this handler only reacts when
            // a transfer ends in some other state.
            if(e.FileStatus == FileStatusType.Paused)
                return;

            var contact = _dao.Contact.Get(c => c.UserId == e.UserId);
            if (contact == null)
                return;

            // Offline is passed as the old status so the first gate in
            // CheckUncompletedFileTransfer passes; any other paused files in the chat with this
            // contact then get restore requests once the current transfer is gone.
            CheckUncompletedFileTransfer(ShowTypes.Offline, contact);
        }

        public void CheckUncompletedFileTransfer(ShowTypes oldSt, Contact contact)
        {
            // Works only when the contact moves from Offline or Invisible to Online or Busy; every
            // other transition returns at once.
            if ((oldSt != ShowTypes.Offline && oldSt != ShowTypes.Invisible) ||
                (contact.Status != ShowTypes.Online && contact.Status != ShowTypes.Busy))
                return;

            var chat = _dao.Chat.GetSingleChatByParticipantId(contact.ID);
            if (chat == null)
                return;

            // Collects file-type messages in the contact's single chat whose status is Paused, and
            // only those are candidates for a restore.
            var messages = _dao.Message.GetMany(m => m.ChatId == chat.ID && m.Type == MsgTypeConsts.MsgFileTypeInt &&
                                                     (int)m.FileStatus == (int)FileStatusType.Paused).ToList();

            if (!messages.Any())
                return;

            var ids = messages.Select(m => m.MessageInfId).ToList();

            var files = _dao.File.GetMany(f => ids.Contains(f.ID));

             
            // The inner join pairs each message with its file record by MessageInfId, so a message
            // with no file record is skipped without error.
            var msgFileTuples =
                messages.Join(files, m => m.MessageInfId, f => f.ID, (m, f) => new Tuple<Message, File>(m, f));
                

            var timeout = DateTime.UtcNow.Subtract(TimeSpan.FromMinutes(FileInPauseTimeoutMinutes));

            foreach (var tuple in msgFileTuples)
            {
                // Expired pairs are failed instead of restored, with the same cutoff as
                // RemoveTimeoutedPauseState.
                if (tuple.Item2.PauseTimeout <= timeout)
                {
                    ProcessFileTransmissionError(tuple.Item2, tuple.Item1);
                }
                else
                {
                    Action<CryTransport> sendAction;

                    // The message hash is the identifier that both peers use for the file in every
                    // restore exchange.
                    var fileHash = tuple.Item1.MsgHashCode;

                    // As sender this side sends owner = true; the receiver's OnCanRestoreRequest
                    // answers by sending a non-owner request back, so that the receiver drives the
                    // rest of the handshake.
                    if (tuple.Item2.IsSendByMe)
                    {
                        Console.WriteLine("Send can restore request (Sender). [FileHash: {0}, FileName: {1}, Status: {2}]", fileHash, tuple.Item2.Name, tuple.Item2.DownloadStatus);

                        _core.SecureTransportQueue.QueueP2PAction(
                            sendAction = (tr) => tr.Client.SendCanRestoreRequest(fileHash, contact.UserId, true),
                            "Send CanRestore Request. Owner.", false);
                    }
                    else
                    {
                        // Incoming file messages marked as from SpecialIds.OwnerId are skipped, so
                        // no request is sent for them.
                        if (tuple.Item1.From == SpecialIds.OwnerId)
                            continue;

                        Console.WriteLine("Send can restore request (Receiver). [FileHash: {0}, FileName: {1}, Status: {2}]", fileHash, tuple.Item2.Name, tuple.Item2.DownloadStatus);
                        _core.SecureTransportQueue.QueueP2PAction(
                            (tr) => tr.Client.SendCanRestoreRequest(fileHash, contact.UserId, false), "Send CanRestore Request.");
                    }
                }
            }
        }

        /// <summary>
        /// Handles a request on either side. A receiver only echoes owner requests back, while the
        /// owner checks the file's status and whether it still exists, then answers.
        /// </summary>
        private void OnCanRestoreRequest(TransMsg<CanRestoreRequest> transMsg)
        {
            var request = transMsg.WrapMessage;
            var message = _dao.Message.Get(m => m.MsgHashCode == request.FileHash);
            if (message == null)
            {
                Console.WriteLine("File message not found by hash[{0}] for restore file transfer process with[UserId:{1}, Address:{2}] ", request.FileHash, transMsg.UserId, transMsg.NodeAddress);
                return;
            }

            // `IsSendByMe` tells which side this is; the branches below run for the receiver first
            // and then for the owner.
            var fileInf = _dao.File.Get(f => f.ID == message.MessageInfId);
            if (!fileInf.IsSendByMe)
            {
                // The receiver bounces the owner's request back only when its partial file exists
                // and is shorter than the expected length. A complete or missing partial file gets
                // no reply.
                if (request.IsOwner && System.IO.File.Exists(fileInf.Path))
                {
                    var fileInfo = new System.IO.FileInfo(fileInf.Path);
                    if (fileInfo.Length < fileInf.Length)
                    {
                        Console.WriteLine("Send CanRestore by Owner request.");

                        _core.SecureTransportQueue.QueueP2PAction((tr) =>
                            tr.Client.SendCanRestoreRequest(message.MsgHashCode, transMsg.NodeAddress, false), "Send CanRestore By Owner Request");
                    }
                }

                return;
            }

            // A transfer that is already finished, failed or cancelled cannot resume. The final
            // true flag marks the refusal as a cancellation, and the receiver's
            // OnCanRestoreResponse records it as Cancelled instead of Error.
            if (fileInf.DownloadStatus != FileStatusType.Paused && fileInf.DownloadStatus != FileStatusType.InProgress)
            {
                Console.WriteLine("Failed to restore file, that already finished with status: ['{0}' - {1}]", fileInf.Name, fileInf.DownloadStatus);

                _core.SecureTransportQueue.QueueP2PAction((tr) =>
                    tr.Client.SendCanRestoreResponse(message.MsgHashCode, transMsg.NodeAddress, false, "File transmission cancelled!", true),
                    "Send CanRestoreResponse (file not exist).");
                return;
            }

            // When the source file is gone, the owner marks the transfer as Error locally and
            // refuses with the cancel flag false, so the receiver also records Error.
            if (!System.IO.File.Exists(fileInf.Path))
            {
                Console.WriteLine("Failed to restore file transfer: file has been deleted. [{0}]", fileInf.Path);

                message.FileStatus = FileStatusType.Error;
                fileInf.DownloadStatus = FileStatusType.Error;
                _dao.Message.Save(message);
                _dao.File.Save(fileInf);

                _core.SecureTransportQueue.QueueP2PAction((tr) =>
                    tr.Client.SendCanRestoreResponse(message.MsgHashCode, transMsg.NodeAddress, false, "File not exist!", false),
                    "Send CanRestoreResponse (file not exist).");

                EventBus.Publish<MessageFileStatusChangedEvent, MessageFileStatusChangedEventArgs>(new MessageFileStatusChangedEventArgs
                {
                    MessageHash = message.MsgHashCode,
                    Status = fileInf.DownloadStatus,
                    ChatID = message.ChatId
                });
                return;
            }

            // Success is sent with no reason text; the receiver continues in OnCanRestoreResponse.
            Console.WriteLine("I can restore the file transfer. [{0} to {1}: {2}]", fileInf.Path, transMsg.UserId, transMsg.NodeAddress);

            _core.SecureTransportQueue.QueueP2PAction(
                (tr) => tr.Client.SendCanRestoreResponse(message.MsgHashCode, transMsg.NodeAddress, true, null, false), 
                "Send CanRestoreResponse (file exist and it is owner).");
        }

        // stage1: this is a response on restore file transfer
        // stage2: start CRC check
        private void OnCanRestoreResponse(TransMsg<CanRestoreResponse> transMsg)
        {
            // Runs on the receiver after its non-owner request.
            var response = transMsg.WrapMessage;
            var message = _dao.Message.Get(m => m.MsgHashCode == response.FileHash);
            if (message == null)
            {
                Console.WriteLine("File message not found by hash[{0}] for restore file transfer process(response) with[UserId:{1}, Address:{2}] ", response.FileHash, transMsg.UserId, transMsg.NodeAddress);
                return;
            }

            var fileInf = _dao.File.Get(f => f.ID == message.MessageInfId);
            // A transfer that ended locally in the meantime is left as it is, and the response is
            // ignored.
            if (fileInf.DownloadStatus != FileStatusType.Paused && fileInf.DownloadStatus != FileStatusType.InProgress)
            {
                Console.WriteLine("Failed to restore file, that already finished with status: ['{0}' - {1}]", fileInf.Name, fileInf.DownloadStatus);
                return;
            }

            if (!response.Result)
            {
                // Mirrors the owner's refusal. The cancel flag chooses between Cancelled and
                // Error, the file record copies the message status, and the UI is told through the
                // event.
                message.FileStatus = response.IsCanceled ? FileStatusType.Cancelled :  FileStatusType.Error;
                fileInf.DownloadStatus = message.FileStatus;
                _dao.Message.Save(message);
                _dao.File.Save(fileInf);

                Console.WriteLine("CanRestore RESPONSE FAILED: {0} - '{1}'", fileInf.Name, response.Reason);

                EventBus.Publish<MessageFileStatusChangedEvent, MessageFileStatusChangedEventArgs>(new MessageFileStatusChangedEventArgs
                {
                    MessageHash = message.MsgHashCode,
                    Status = fileInf.DownloadStatus,
                    ChatID = message.ChatId
                });

                return;
            }

            Console.WriteLine("CanRestore RESPONSE: {0} - {1}", transMsg.WrapMessage.FileHash, transMsg.WrapMessage.Result);

            var fileOut = new System.IO.FileInfo(fileInf.Path);
            // With no usable partial data, there is nothing to verify. An empty file is deleted
            // and the download restarts at offset 0, where DownloadRestore recreates the file.
            if (!fileOut.Exists || fileOut.Length == 0)
            {
                Console.WriteLine("Restore from the beginning: [file exist: {0}, file length: {1}, path: {2}]", fileOut.Exists, fileOut.Exists ? fileOut.Length : 0, fileInf.Path);

                if (fileOut.Exists)
                    fileOut.Delete();

                DownloadRestore(transMsg, Tuple.Create(message, fileInf));

                return;
            }

            // A limit of 0 makes CheckCrc hash the whole partial file. For a 5 MiB partial, the
            // request carries its CRC and the length 5,242,880, and the owner compares that
            // against its own first 5,242,880 bytes.
            var checkCrc = CheckCrc(fileInf, 0);
            if (!checkCrc.Item1)
            {
                Console.WriteLine("CRC comput failed, stop process...");
                return;
            }

            _core.SecureTransportQueue.QueueP2PAction((tr) => tr.Client.SendCrcCheckRequest(transMsg.NodeAddress, message.MsgHashCode, checkCrc.Item2, checkCrc.Item3), "Send CRC check request");
        }

        /// <summary>
        /// Shared lookup for the CRC and transfer handlers. It returns null when no message has
        /// this hash or the file is neither Paused nor InProgress, and callers treat null as a
        /// reason to stop.
        /// </summary>
        private Tuple<Message, File> GetMessageAndFileInPause(int fileHash)
        {
            var message = _dao.Message.Get(m => m.MsgHashCode == fileHash);
            if (message == null)
            {
                Console.WriteLine("File message not found by hash[{0}] for restore file transfer process(response).", fileHash);
                return null;
            }

            var fileInf = _dao.File.Get(f => f.ID == message.MessageInfId);
            if (fileInf.DownloadStatus != FileStatusType.Paused && fileInf.DownloadStatus != FileStatusType.InProgress)
            {
                Console.WriteLine("Failed to restore file, that already finished with status: ['{0}' - {1}]", fileInf.Name, fileInf.DownloadStatus);
                return null;
            }

            return Tuple.Create(message, fileInf);
        }

        /// <summary>
        /// Runs on the owner. Every failure answers with status Error and length 0, and the
        /// receiver's OnCheckCrcResponse stops on that status without changing the file.
        /// </summary>
        private void OnCheckCrc(TransMsg<CheckCrcTO> obj)
        {
            var checkObj = obj.WrapMessage;

            var result = GetMessageAndFileInPause(checkObj.FileHash);
            if (result == null)
            {
                Console.WriteLine("Failed to check CRC from [FileHash: {0}, UserId: {1}, Address: {2}]", checkObj.FileHash, obj.UserId, obj.NodeAddress);

                _core.SecureTransportQueue.QueueP2PAction(tr => tr.Client.SendCrcCheckResponse(obj.NodeAddress, checkObj.FileHash, CheckFileCrcResponseTO.CheckCrcStatus.Error, 0), "Send CRC check response error.");
                return;
            }

            var fileInfo = new System.IO.FileInfo(result.Item2.Path);
            // An owner file shorter than the receiver's claimed length cannot contain that prefix,
            // so the check fails before any hashing.
            if (!fileInfo.Exists || fileInfo.Length < checkObj.Length)
            {
                Console.WriteLine("Failed to check CRC : [File: '{0}', Length: {1}, Exist: {2} --- CheckLength: {3}, From: {4}]", 
                    fileInfo.Name, result.Item2.Length, fileInfo.Exists, checkObj.Length, obj.NodeAddress);
                _core.SecureTransportQueue.QueueP2PAction(tr => tr.Client.SendCrcCheckResponse(obj.NodeAddress, checkObj.FileHash, CheckFileCrcResponseTO.CheckCrcStatus.Error, 0), "Send CRC check response error.");
                return;
            }


            // Hashes only the first checkObj.Length bytes of the owner's file, so both CRCs cover
            // the same range.
            var checkCrc = CheckCrc(result.Item2, checkObj.Length);
            if (!checkCrc.Item1)
            {
                Console.WriteLine("Failed to open file to check CRC: [File: {0}]", result.Item2.Name);
                _core.SecureTransportQueue.QueueP2PAction(tr => tr.Client.SendCrcCheckResponse(obj.NodeAddress, checkObj.FileHash, CheckFileCrcResponseTO.CheckCrcStatus.Error, 0), "Send CRC check response error.");
                return;
            }

            // On a mismatch the receiver's partial data is unusable. Incorrect tells it to delete
            // the file and restart from offset 0.
            if (checkCrc.Item2 != checkObj.Crc)
            {
                Console.WriteLine("Incorrect CRC check: [File: {0}, ComputedLength: {1}, Crc: {2} --- != --- Received Crc: {3}, Length: {4}]",
                    result.Item2.Name, checkCrc.Item3, checkCrc.Item2, checkObj.Crc, checkObj.Length);
                _core.SecureTransportQueue.QueueP2PAction(tr => tr.Client.SendCrcCheckResponse(obj.NodeAddress, checkObj.FileHash, CheckFileCrcResponseTO.CheckCrcStatus.Incorrect, checkCrc.Item3), "Send CRC check response Incorrect.");
                return;
            }

            Console.WriteLine("Successfully check CRC: [File: {0}, Length: {1}]", result.Item2.Name, checkCrc.Item3);

            // On success checkCrc.Item3 equals the verified length, and the receiver uses it as
            // the resume offset.
            _core.SecureTransportQueue.QueueP2PAction(tr => 
                tr.Client.SendCrcCheckResponse(obj.NodeAddress, checkObj.FileHash, CheckFileCrcResponseTO.CheckCrcStatus.Success, checkCrc.Item3), "Send CRC check response Success.");
        }

        /// <summary>
        /// Runs on the receiver. Error ends the attempt; Incorrect and Success both continue to
        /// DownloadRestore with different offsets.
        /// </summary>
        private void OnCheckCrcResponse(TransMsg<CheckFileCrcResponseTO> obj)
        {
            if (obj.WrapMessage.CrcStatus == CheckFileCrcResponseTO.CheckCrcStatus.Error)
            {
                Console.WriteLine("Crc chekc ERROR: {0}", obj.WrapMessage);
                return;
            }

            var result = GetMessageAndFileInPause(obj.WrapMessage.FileHash);
            if (result == null)
                return;

            if (obj.WrapMessage.CrcStatus == CheckFileCrcResponseTO.CheckCrcStatus.Incorrect)
            {
                Console.WriteLine("CRC is incorrect: process restore from the beginning.");

                // The partial file is removed so the download restarts cleanly; DownloadRestore
                // recreates it with OpenOrCreate.
                System.IO.File.Delete(result.Item2.Path);
            }

            var isCorrect = obj.WrapMessage.CrcStatus == CheckFileCrcResponseTO.CheckCrcStatus.Success;
            Console.WriteLine("CRC correct: {0}", isCorrect);
            // Example: for Success with length 5,242,880, writing resumes at byte 5,242,880; for
            // Incorrect, the offset is 0.
            DownloadRestore(obj, result, isCorrect ? obj.WrapMessage.Length : 0);
        }

        /// <summary>
        /// Opens the local partial file for writing at the offset and queues the restore request
        /// that carries the stream to the client.
        /// </summary>
        private void DownloadRestore<TWrap>(TransMsg<TWrap> obj, Tuple<Message, File> fileTuple, long offset = 0)
        {
            lock (_sync)
            {
                // When an output state already exists for this hash, a transfer is already running
                // and nothing new is started.
                if (_transport == null || _transport.Client.IsOutputStateExist(fileTuple.Item1.MsgHashCode))
                    return;

                Console.WriteLine("Restore download: [hash: {0} offset: {1}]", fileTuple.Item1.MsgHashCode, offset);

                // OpenOrCreate recreates a file that was deleted after a failed CRC.
                // FileShare.Read allows reads while writing, and the buffer is 256 KiB.
                var outputStream = new System.IO.FileStream(fileTuple.Item2.Path, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read, 256*1024);
                // Positioning at the verified offset makes incoming bytes continue right after the
                // prefix that both sides agreed on.
                outputStream.Position = offset;
                var res = _core.SecureTransportQueue.QueueP2PAction((tr) =>
                {
                    tr.Client.SendRestoreFileTransfer(obj.NodeAddress, obj.UserId, fileTuple.Item1.MsgHashCode, fileTuple.Item2.Length, outputStream, offset);
                }, "Restore File Transfer", false);

                // When queueing returns true the stream belongs to the queued action; when it
                // returns false the stream is closed here and any close error is ignored.
                if (res)
                    return;

                try
                {
                    Console.WriteLine("-- Closed stream. {0}", outputStream.Name);
                    outputStream.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns (success, CRC, bytes covered). A limit of 0 hashes the whole file; otherwise
        /// only the first limitLength bytes are hashed. Each chunk's checksum call receives the
        /// running value from the chunk before it.
        /// </summary>
        private static Tuple<bool, uint, long> CheckCrc(File file, long limitLength)
        {
            var fail = false;
            uint crc = 0;
            long fullLength = 0;

            try
            {
                using (var fs = System.IO.File.OpenRead(file.Path))
                {
                    byte[] buffer = new byte[1024 * 1024];
                    int readSize;

                    while ((readSize = fs.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        fullLength += readSize;
                        if (limitLength != 0 && fullLength > limitLength)
                        {
                            // Cuts the last chunk at the limit. Example: with a limit of 1,572,864
                            // and two 1,048,576-byte reads, fullLength reaches 2,097,152, so
                            // length = 1,572,864 - 2,097,152 + 1,048,576 = 524,288.
                            var length = (int)(limitLength - fullLength + readSize);
                            crc = Brunet.Util.Crc32.ComputeChecksum(crc, buffer, 0, length);
                            // Brings the reported length back to the bytes actually hashed; in the
                            // example above 1,048,576 + 524,288 = 1,572,864.
                            fullLength = (fullLength - readSize) + length;
                            break;
                        }

                        crc = Brunet.Util.Crc32.ComputeChecksum(crc, buffer, 0, readSize);
                    }
                }
            }
            catch (Exception e)
            {
                // On failure the result is marked unsuccessful, and callers ignore the CRC and
                // length returned with it.
                Console.WriteLine("Failed to compute CRC: {0}", e);
                fail = true;
            }

            return Tuple.Create(!fail, crc, fullLength);
        }

        /// <summary>
        /// Runs on the owner when the receiver asks to resume. The stored file is opened read-only
        /// at the requested offset and passed to the transport, together with the request's
        /// UniqueId.
        /// </summary>
        private void OnRestoreFileTransfer(TransMsg<RestoreFileTO> obj)
        {
            var result = GetMessageAndFileInPause(obj.WrapMessage.FileHash);
            if (result == null)
                return;
            
            var inputStream = new System.IO.FileStream(result.Item2.Path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 256*1024);
            inputStream.Position = obj.WrapMessage.Offset;

            Console.WriteLine("Create input stream (restore): {0}", result.Item2.Path);

            // The stream is opened before this check, so it must be closed here when the transport
            // has been unregistered.
            if (_transport == null)
            {
                Console.WriteLine("++ Closed stream. {0}", inputStream.Name);
                inputStream.Close();
                return;
            }


            _transport.SendFile(inputStream, obj.UserId, obj.NodeAddress, result.Item1.MsgHashCode, obj.WrapMessage.UniqueId, obj.WrapMessage.Offset);
        }
    }
}
