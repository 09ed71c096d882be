/*
 * Abstract base for the SQLite-stored models, giving each row an auto-incremented integer primary
 * key ID and a ToString that shows it.
 */
using SQLite;

namespace Mono.EvmeTia.Core.BL.Models
{
    [Preserve(AllMembers = true)]
    public abstract class BusinessEntityBase:  IBusinessEntity
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public override string ToString()
        {
            return string.Format("[BusinessEntityBase: ID={0}]", ID);
        }
    }
}
