using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using log4net;
using Microsoft.Reporting.WebForms;
using JALRINEX.Business;
using JALRINEX.WebAPI;
using JALRINEX.Models;
using System.Web;

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Read-only lookup endpoint; the business object comes in through the constructor from the
    /// dependency container.
    /// </summary>
    public class AccountExecutiveLookUpApiController : ApiController
    {
        public IAccountExecutive AccountExecutive { get; set; }

        public AccountExecutiveLookUpApiController(IAccountExecutive accountExecutive)
        {
            AccountExecutive = accountExecutive;

        }
        /// <summary>
        /// <para>GetAccountExecutiveforLookup method will return the AccountExecutive field will be
        ///sent as list to the service. This method is used by CST InitialEntry module</para>
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public IEnumerable<BaseLookup> GetAccountExecutiveforLookup()
        {
            // Returns the business layer's list as is, with no filtering or validation here.
            return AccountExecutive.GetAccountExecutiveforLookup();
        }
    }
}
