/*
 * Splits file handling the same way as the other cores. The public interface sends images and
 * files, fetches images, downloads or cancels file messages, and reads or updates File records.
 * The internal interface adds a handler for an arriving file message, which takes its length and
 * chat.
 */
using Mono.EvmeTia.Core.BL.Models;
using System;
using System.Collections.Generic;
using LordaNix.Communication;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.Security.X509;

namespace Mono.EvmeTia.Core
{
    public interface IFilesCore : IFilesPublicCore, ITransportCore, IDisposable
    {	
        void OnFileMessageArrive		(Message msg, long length, Chat chat, bool isNewChat);
    }

    public interface IFilesPublicCore : ITransportCore, IDisposable
    {
        /// <summary>
        /// Takes the image as raw bytes and returns a string.
        /// </summary>
        string                      SendImage                   (byte[] Data);
        /// <summary>
        /// Takes the user id and the currentImageId, and returns a string paired with the image
        /// bytes.
        /// </summary>
        Tuple<string, byte[]>       GetImage                    (long userId, string currentImageId);
        Message                     SendFile                    (string filePath, int chatId);
        /// <summary>
        /// Takes the message id and the path where the file is to be stored.
        /// </summary>
        void                        DownloadFile                (int messageId, string pathWhereToStoreTheFile);
        void                        CancelFileDownload          (int messageId, int contactId);
        File                        GetFile                     (int fileId);
        /// <summary>
        /// Returns a bool, unlike the other update methods, which return void.
        /// </summary>
        bool                        UpdateFile                  (File file);
        IEnumerable<File>           GetFilesByIds               (IList<int> filesIds);
    }
}
