/*
 * Supplies the country lookup list over GET, returning whatever lookup entries the country service
 * provides with no filtering here.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CountryLookUpApiController : ApiController
    {
        public ICountry Country { get; set; }
        public CountryLookUpApiController(ICountry country)
        {
            Country = country;
        }
        [HttpGet]
        public IEnumerable<BaseLookup> GetCountryLookUp()
        {
            return Country.GetCountriesForLookup();
        }
    }
}
