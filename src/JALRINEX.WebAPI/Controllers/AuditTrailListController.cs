/*
 * Serves the audit trail screen: a server-side paged and sorted grid search, plus the lookups for
 * its filters. GetAuditTrailList turns the grid's paging and sort request into a page index and a
 * sort expression on the search model. It then asks IAuditTrail for the rows and wraps them in the
 * grid response shape. The event lookup is keyed by screen id and the field lookup by audit header
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using JALRINEX.Models.GridServerProcess;
using JALRINEX.Models;
using JALRINEX.Business;
using System.Web.Security;
using JALRINEX.Extensions;

namespace JALRINEX.WebAPI.Controllers
{
    public class AuditTrailListApiController : SearchController2
    {
        public IAuditTrail AuditTrial { get; set; }
        public IAuditHeader AuditHeader { get; set; }
        public IAuditDetail AuditDetail { get; set; }

        //dependency injection
        public AuditTrailListApiController(IAuditTrail auditTrial, IAuditHeader auditHeader, IAuditDetail auditDetail)
        {
            AuditTrial = auditTrial;
            AuditHeader = auditHeader;
            AuditDetail = auditDetail;
        }
       

        //get audit trail searched list
        [Route("api/AuditTrailListApi/GetAuditTrailList")]
        [HttpPost]
        public IHttpActionResult GetAuditTrailList(AuditTrailModel search)
        {
            SearchRequest request = new SearchRequest
            {
                Draw = search.Draw,
                Start = search.Start,
                Length = search.Length,
                Columns = search.Columns,
                Order = search.Order,
                Search = search.Search
            };
            // Turns the zero-based row offset into a one-based page number: Start 20 with Length
            // 10 gives 20 / 10 + 1 = 3.
            search.Index = (search.Start / search.Length) + 1;
            // Sorts by the first ordered column, so at least one order entry is required. If that
            // column's data is "Id", the direction is forced to desc whatever the client asked;
            // otherwise the requested direction is used.
            search.SortBy = request.Columns[search.Order[0].Column].Data.AsPropertyName() + " " + (request.Columns[search.Order[0].Column].Data == "Id" ? "desc" : request.Order[0].Dir);
            return Ok(WrapSearch(AuditTrial.GetAuditTrailList(search).ToList(), request));
        }

        #region private methods
        /// <summary>
        /// Both counts come from TotalRows on the first row, so the service is expected to carry
        /// the overall match count on its rows. An empty result reports zero for both.
        /// </summary>
        private static AuditTrialResponseModel WrapSearch(ICollection<AuditTrailListModel> details, SearchRequest request)
        {
            return new AuditTrialResponseModel
            {
                data = PageResults(details, request),
                Draw = request.Draw,
                recordsFiltered = details.Count > 0 ? details.First().TotalRows : 0,
                recordsTotal= details.Count > 0 ? details.First().TotalRows : 0,
            };
        }
        #endregion

      ///Lookups

      //Audit trail search lookups
      [Route("api/AuditTrailListApi/GetLookUpsforAudiTrail")]
        [HttpGet]
        public ResultModel GetLookUpsforAudiTrail()
        {
            return AuditTrial.GetLookUpsforAudiTrail();
        }
        
        //get application event lookup
        [Route("api/AuditTrailListApi/getAuditHeaderLookUp")]
        [HttpGet]
        public IEnumerable<BaseLookup> getAuditHeaderLookUp(int screenid)
        {
            return AuditHeader.getAuditHeaderLookUp(screenid);
        }

        //get field updated lookup
        [Route("api/AuditTrailListApi/getAuditDetailLookUp")]
        [HttpGet]
        public IEnumerable<BaseLookup> getAuditDetailLookUp(int auditheaderId)
        {
            return AuditDetail.getAuditDetailLookUp(auditheaderId);
        }
    }
}
