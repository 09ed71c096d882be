/*
 * Stores File entities, filling in the MIME type from the file name on the first save. It also
 * adds two raw SQL bulk operations on the File table.
 */
using System.Collections.Generic;
using System.Linq;
using LordaNix.Cry.Events;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.Utilities;

namespace Mono.EvmeTia.Core.DAL
{
    public class FileDao : BaseDao<File>, IFileDao
    {
        public FileDao(Dao dao) : base(dao)
        {
        }

        public override void Save(File file)
        {
            // An ID of 0 marks a record not yet saved, so the MIME type is derived only once.
            // Later saves keep the current MimeType even if Name has changed.
            if (file.ID == default(int))
            {
                file.MimeType = FileUtils.DetermineMimeType(file.Name);
            }

            base.Save(file);
        }

        public int ResetInProgressStatuses()
        {
            // Every in-progress download becomes Paused, with PauseTimeout set to the current UTC
            // time. The method returns the number of rows changed.
            return Db.Execute("UPDATE File SET DownloadStatus = ?, PauseTimeout = ? WHERE DownloadStatus = ?",
                FileStatusType.Paused, System.DateTime.UtcNow, FileStatusType.InProgress);
        }

        public int RemoveFiles(IEnumerable<int> fileIds)
        {
            // One DELETE runs per id and the affected rows are summed. Ids 3, 3 and 9, with 3 and
            // 9 present, give 2; an empty list gives 0.
            return fileIds.Sum(fileId => Db.Execute("DELETE FROM File WHERE ID = ?", fileId));
        }
    }
}
