/*
 * Returns terms as BaseLookup items, copied into a list from ITerms.GetTermsListForLookup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;

namespace JALRINEX.WebAPI.Controllers
{
    public class TermsLookupController : ApiController
    {
        public ITerms Terms { get; set; }

        public TermsLookupController(ITerms terms)
        {
            Terms = terms;
        }

        [HttpGet]
        public List<BaseLookup> GetTermListforLookup()
        {
            return Terms.GetTermsListForLookup().ToList();
        }
    }
}
