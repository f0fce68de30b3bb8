/*
 * Serves the assignment archive grid. A POST carries filters and grid paging fields, the archive
 * list service returns the matching rows, and WrapSearch packs them into the response with
 * PageResults from the SearchController base. A GET returns archive assignment numbers through the
 * separate IAssignment service. A PUT hands a DeleteBaseModel to the archive list service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.WebAPI.Controllers
{
    public class AssignmentArchiveListApiController : SearchController
    {
        public IAssignmentArchiveList ArchiveList { get; set; }
        public IAssignment Assignement { get; set; }

        public AssignmentArchiveListApiController(IAssignmentArchiveList archiveList, IAssignment assignement)
        {
            ArchiveList = archiveList;
            Assignement = assignement;
        }

        [HttpGet]
        public IEnumerable<BaseLookup> GetArchiveAssignmentNumberLookup()
        {
            return Assignement.GetArchiveAssignmentNumberLookup();
        }

        [HttpPost]
        public IHttpActionResult getAssignmentArchiveFilteredList(AssignmentArchiveSearchModel searchvalues)
        {
            // Only the six grid fields are copied into the SearchRequest, while the whole search
            // model, filters included, goes to the business call. searchvalues must not be null,
            // since it is read without a check.
            var searchRequest = new SearchRequest();
            searchRequest.Draw = searchvalues.Draw;
            searchRequest.Start = searchvalues.Start;
            searchRequest.Length = searchvalues.Length;
            searchRequest.Columns = searchvalues.Columns;
            searchRequest.Order = searchvalues.Order;
            searchRequest.Search = searchvalues.Search;

            // ToList gives WrapSearch the ICollection it needs for Count.
            var data = WrapSearch(ArchiveList.getAssignmentArchiveFilteredList(searchvalues).ToList(), searchRequest);
            return Ok(data);
        }

        private static AssignmentArchiveListResponseModel WrapSearch(ICollection<AssignmentArchiveListModel> details, SearchRequest request)
        {
            AssignmentArchiveListResponseModel responseModel = new AssignmentArchiveListResponseModel();

            responseModel.data = PageResults(details, request);
            responseModel.Draw = request.Draw;
            // Both counts come from the same list handed to PageResults, so recordsFiltered always
            // equals recordsTotal, and Draw is echoed back unchanged.
            responseModel.recordsFiltered = details.Count;
            responseModel.recordsTotal = details.Count;

            return responseModel;
        }

        [HttpPut]
        public IHttpActionResult deleteAssignmentsArchiveList(DeleteBaseModel AssignmentsIds)
        {
            return Ok(ArchiveList.deleteAssignmentsArchiveList(AssignmentsIds));
        }

    }
}
