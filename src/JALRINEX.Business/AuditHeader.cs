/*
 * Looks up the audit headers of one screen, with the header name as the text.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IAuditHeader
    {
        IEnumerable<BaseLookup> getAuditHeaderLookUp(int screenid);
    }

    /// <summary>
    /// Audited application events of a screen.
    /// </summary>
    public class AuditHeader : IAuditHeader
    {
        public IEnumerable<BaseLookup> getAuditHeaderLookUp(int screenid)
        {
            // Id is cast to text because BaseLookup carries its value as a string.
            return DbHelper.Query<BaseLookup>("select Name as text, Id::text as value from AuditHeader where ScreenId = @screenid order by Name", new { screenid });
        }
    }
}
