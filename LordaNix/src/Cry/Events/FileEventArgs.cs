/*
 * Immutable snapshot of one file transfer: the file hash, percent done, transmission length,
 * status and speed, all fixed in the constructor.
 */
using System;
using LordaNix.Dto;
using Brunet;

namespace LordaNix.Cry.Events
{
    public class FileEventArgs : EventArgs
    {
        public int FileHash { get; private set; }
        public int Percent { get; private set; }
        public long TransmissionLength { get; private set; }
        public FileStatusType Status { get; private set; }
        public long SpeedPerSecond { get; private set; }

        public FileEventArgs
        (int fileHash,
            int percent,
            long transmissionLength,
            FileStatusType status,
            long speedPerSecond)
        {
            SpeedPerSecond = speedPerSecond;
            FileHash = fileHash;
            Percent = percent;
            TransmissionLength = transmissionLength;
            Status = status;
        }

        /// <summary>
        /// For hash 7, 50 percent, length 1024 and speed 256, this gives "FileHash: 7, Percent: 50,
        /// TransmissionLength: 1024, Status: …, Speed : 256" on one line.
        /// </summary>
        public override string ToString()
        {
            return string.Format("FileHash: {0}, Percent: {1}, TransmissionLength: {2}, Status: {3}, Speed : {4}",
                FileHash, Percent, TransmissionLength, Status, SpeedPerSecond);
        }
    }
}
