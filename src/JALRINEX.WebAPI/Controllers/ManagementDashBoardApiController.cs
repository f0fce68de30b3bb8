/*
 * Serves the management dashboard. A validated PUT returns the report summary and a GET returns
 * lookups. A POST exports the report through ReportGeneratorWeb, using a model built by
 * IManagementDashBoard.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ManagementDashBoardApiController : ApiController
    {
        public IManagementDashBoard ManagementDashBoard { get; set; }
        public ManagementDashBoardApiController(IManagementDashBoard managementDashBoard)
        {
            ManagementDashBoard = managementDashBoard;
        }

        [HttpPut]
        public IHttpActionResult getManagementDashBoardReportSummary(ManagementDashboardSearchModel managementDashBoardSearch)
        {
            // Validation failures come back as 200 OK with an error Status and the collected
            // model-state messages, so callers must inspect Status rather than the HTTP code.
            if (ModelState.IsValid)
            {
                return Ok(ManagementDashBoard.getManagementDashBoardReportSummary(managementDashBoardSearch));
            }
            else
            {
                return Ok(new ResponseModel()
                {
                    Message = ModelState.GetErrorMessages(),
                    Status = (int)ResponseCode.Error
                });
            }
        }

        [HttpGet]
        public ResultModel getManagementDashBoardLookUps()
        {
            return ManagementDashBoard.getManagementDashBoardLookUps();
        }

        [HttpPost]
        public System.Net.Http.HttpResponseMessage ExportManagementDashBoard(ManagementDashboardSearchModel managementsearch)
        {
            return ReportGeneratorWeb.GetReportResult(ManagementDashBoard.ExportManagementDashBoardReport(managementsearch));
        }
    }
}
