/*
 * Lists non-factored records and saves a posted NonFactoredModel through INonFactored, calling
 * Save only after model validation passes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;


namespace JALRINEX.WebAPI.Controllers
{
    public class NonFactoredApiController : ApiController
    {
        public INonFactored NonFactored { get; set; }

        public NonFactoredApiController(INonFactored nonFactored)
        {
            NonFactored = nonFactored;
        }
        [HttpGet]
        public List<NonFactoredModel> GetNonFactoredList()
        {
            return NonFactored.GetNonFactoredList().ToList();
        }
        
        [HttpPost]

        public IHttpActionResult SaveNonFactored(NonFactoredModel model)
        {
            if (ModelState.IsValid)
            {
                return Ok(NonFactored.Save(model));
            }
            // An invalid model gets a 200 response whose body is the plain string "Fail".
            return Ok("Fail");
        }
    }
}
