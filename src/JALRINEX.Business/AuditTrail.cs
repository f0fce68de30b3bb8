/*
 * Searches recorded audit changes by screen, event, field, user and date, with sorting and paging,
 * and supplies screen and user lookups for the filter form. Search takes a page flag, and false
 * returns every match.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IAuditTrail
    {
        IEnumerable<AuditTrailListModel> GetAuditTrailList(AuditTrailModel search);
        ResultModel GetLookUpsforAudiTrail();
    }

    /// <summary>
    /// Audit trail search over the changes recorded by the AuditChange trigger.
    /// </summary>
    public class AuditTrail : IAuditTrail
    {
        public IEnumerable<AuditTrailListModel> GetAuditTrailList(AuditTrailModel search)
        {
            return Search(search, true);
        }

        public ResultModel GetLookUpsforAudiTrail()
        {
            return new ResultModel
            {
                Status = (int)Status.Success,
                Data = new
                {
                    Screens = DbHelper.Query<BaseLookup>("select Name as text, Id::text as value from Screen s where exists (select 1 from AuditHeader h where h.ScreenId = s.Id) order by Name"),
                    Users = new UserAuthority().GetUsersForLookup()
                }
            };
        }

        internal static List<AuditTrailListModel> Search(AuditTrailModel search, bool page)
        {
            var sort = (search.SortBy ?? "").Split(' ');
            // The sort column must match a property of AuditTrailListModel, ignoring case and
            // excluding TotalRows; otherwise it is Id. "username asc" sorts by UserName ascending,
            // and "foo" sorts by Id descending.
            var column = typeof(AuditTrailListModel).GetProperties().Select(p => p.Name).FirstOrDefault(n => n.ToLower() == sort[0].ToLower() && n != "TotalRows") ?? "Id";
            var dir = sort.Length > 1 && sort[1].ToLower() == "asc" ? "asc" : "desc";
            // Paging applies only when it is requested with a positive Length. Index 3 with Length
            // 25 gives offset 50, and an Index below 1 counts as 1.
            var limit = page && search.Length > 0 ? " limit @Length offset @Offset" : "";
            // TotalRows counts every match before the limit. Zero, null or empty filters are
            // ignored, and ToDate covers its whole day.
            return DbHelper.Query<AuditTrailListModel>(@"select t.Id, s.Name as ScreenName, h.Name as EventName, t.RecordId, t.Action, t.FieldName, t.OldValue, t.NewValue, u.UserName, t.CreatedDate, (count(*) over())::int as TotalRows
                from AuditTrail t join AuditHeader h on h.Id = t.AuditHeaderId left join Screen s on s.Id = h.ScreenId left join AppUser u on u.Id = t.UserId
                where (coalesce(@ScreenId, 0) = 0 or h.ScreenId = @ScreenId) and (coalesce(@AuditHeaderId, 0) = 0 or t.AuditHeaderId = @AuditHeaderId)
                and (coalesce(@FieldName, '') = '' or lower(t.FieldName) = lower(@FieldName)) and (coalesce(@ModifiedBy, 0) = 0 or t.UserId = @ModifiedBy)
                and (@FromDate::timestamp is null or t.CreatedDate >= @FromDate) and (@ToDate::timestamp is null or t.CreatedDate < @ToDate::timestamp + interval '1 day')
                order by " + column + " " + dir + ", t.Id desc" + limit,
                new { search.ScreenId, search.AuditHeaderId, search.FieldName, search.ModifiedBy, search.FromDate, search.ToDate, search.Length, Offset = (System.Math.Max(search.Index, 1) - 1) * search.Length });
        }
    }
}
