/*
 * Serves term changes report data. GET returns lookup data from the term changes service, and POST
 * returns the report list for a TermChangeReportModel filter.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class TermsChangeReportApiController : ApiController
    {
        /// <summary>
        /// This class is used to manage the termschangereport api action method
        /// </summary>
        public ITermChanges TermChanges;
        public TermsChangeReportApiController(ITermChanges termChanges)
        {
            TermChanges = termChanges;
        }

        [HttpGet]
        public ResultModel GetTermChangeLookup()
        {
            return TermChanges.GetLookup();
        }


        [HttpPost]
        public IHttpActionResult GetTermChangeReport(TermChangeReportModel model)
        {
            // The list is wrapped in HTTP 200 as returned, with no model validation here.
            return Ok(TermChanges.GetTermChangesList(model));
        }
    }
}
