/*
 * Passes chargeback requests straight to the injected IChargeBack. A GET returns lookups, a PUT
 * returns the list filtered by a search model, and a POST hands the export model it gets back to
 * ReportGeneratorWeb for a file response.
 */
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ChargeBackApiController : ApiController
    {
        public IChargeBack ChargeBack { get; set; }
        public ChargeBackApiController(IChargeBack chargeBack)
        {
            ChargeBack = chargeBack;
        }

        [HttpGet]
        public ResultModel getChargeBackLookUps()
        {
            return ChargeBack.getChargeBackLookUps();
        }

        /// <summary>
        /// With PUT, the complex search model binds from the request body, which is Web API's
        /// default for complex types.
        /// </summary>
        [HttpPut]
        public IEnumerable<ChargeBackListModel> getChargeBackFilteredList(ChargeBackSearchModel chargebackSearch)
        {
            return ChargeBack.GetChargeBackFilteredList(chargebackSearch);
        }

        [HttpPost]
        public HttpResponseMessage ExportChargeBackReport(ChargeBackSearchModel search)
        {
            return ReportGeneratorWeb.GetReportResult(ChargeBack.ExportChargeBackReport(search));
        }
    }
}
