/*
 * Lists credit codes and saves a posted CreditCodeModel through ICreditCode. Failed validation
 * returns a ResponseModel rather than calling the service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;


namespace JALRINEX.WebAPI.Controllers
{
    public class CreditCodeApiController : ApiController
    {
        public ICreditCode CreditCode { get; set; }

        public CreditCodeApiController(ICreditCode creditCode)
        {
            CreditCode = creditCode;
        }

        [HttpGet]
        public List<CreditCodeModel> GetCreditCodeList()
        {
            return CreditCode.GetCreditCodeList().ToList();
        }

        [HttpPost]
        public IHttpActionResult SaveCreditCode(CreditCodeModel model)
        {
            // Invalid input is answered with Status.Fail and the ModelState messages joined by
            // ExtensionHelper.GetErrorMessages, still under a 200 response.
            if (ModelState.IsValid)
            {
                return Ok(CreditCode.Save(model));
            }
            else
                return Ok(new ResponseModel { Message = ExtensionHelper.GetErrorMessages(this.ModelState), Status = (int)Status.Fail });
        }

    }
}
