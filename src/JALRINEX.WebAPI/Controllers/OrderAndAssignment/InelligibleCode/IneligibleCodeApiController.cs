/*
 * Lists ineligible codes and saves a posted IneligibleCodeModel through IIneligibleCode. Save is
 * reached only when model validation passes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;


namespace JALRINEX.WebAPI.Controllers
{
    public class IneligibleCodeApiController : ApiController
    {
        public IIneligibleCode IneligibleCode { get; set; }

        public IneligibleCodeApiController(IIneligibleCode ineligibleCode)
        {
            IneligibleCode = ineligibleCode;
        }

        [HttpGet]
        public List<IneligibleCodeModel> GetIneligibleCodeList()
        {
            return IneligibleCode.GetIneligibleCodeList().ToList();
        }

        [HttpPost]
        public IHttpActionResult SaveIneligibleCode(IneligibleCodeModel model)
        {
            if (ModelState.IsValid)
            {
                return Ok(IneligibleCode.Save(model));
            }
            // For an invalid model the response is a 200 whose body is the plain string "Fail",
            // with no validation details.
            return Ok("Fail");
        }
    }
}
