/*
 * Returns non-factored entries as BaseLookup items, copied into a list from
 * INonFactored.GetNonFactoredListForLookup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class NonFactoredLookupController : ApiController
    {
        public INonFactored NonFactored { get; set; }

        public NonFactoredLookupController(INonFactored nonFactored)
        {
            NonFactored = nonFactored;
        }

        [HttpGet]
        public List<BaseLookup> GetNonFactoredListforLookup()
        {
            return NonFactored.GetNonFactoredListForLookup().ToList();
        }
    }
}
