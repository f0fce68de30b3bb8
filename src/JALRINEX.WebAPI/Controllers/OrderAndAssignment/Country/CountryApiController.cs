/*
 * Lists countries and saves a posted CountryModel through ICountry, returning the business result
 * as the response body.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;


namespace JALRINEX.WebAPI.Controllers
{
    public class CountryApiController : ApiController
    {
        public ICountry Country { get; set; }

        public CountryApiController(ICountry country)
        {
            Country = country;
        }

        [HttpGet]
        public List<CountryModel> GetCountryList()
        {
            return Country.GetCountryList().ToList();
        }


        /// <summary>
        /// This action has no verb attribute, and its name starts with no HTTP verb, so Web API
        /// treats it as POST.
        /// </summary>
        public IHttpActionResult SaveCountry(CountryModel model)
        {
            if (ModelState.IsValid)
            {
                return Ok(Country.Save(model));
            }
            // An invalid model still gets a 200 response, with the plain string "Fail" as its
            // body.
            return Ok("Fail");
        }
    }
}
