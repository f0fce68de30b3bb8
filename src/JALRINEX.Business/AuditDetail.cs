/*
 * Lists the column names of the table an audit header points at, so one audited field can be
 * picked.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IAuditDetail
    {
        IEnumerable<BaseLookup> getAuditDetailLookUp(int auditheaderId);
    }

    /// <summary>
    /// Fields of an audited event: the columns of its table.
    /// </summary>
    public class AuditDetail : IAuditDetail
    {
        public IEnumerable<BaseLookup> getAuditDetailLookUp(int auditheaderId)
        {
            // Unquoted PostgreSQL table names are stored in lower case, hence lower(h.TableName).
            // The id and passwordhash columns are never offered, columns come in table order, and
            // an unknown header id yields an empty list.
            return DbHelper.Query<BaseLookup>(@"select c.column_name::text as text, c.column_name::text as value from AuditHeader h
                join information_schema.columns c on c.table_name = lower(h.TableName) and c.table_schema = current_schema()
                where h.Id = @auditheaderId and c.column_name not in ('id', 'passwordhash') order by c.ordinal_position", new { auditheaderId });
        }
    }
}
