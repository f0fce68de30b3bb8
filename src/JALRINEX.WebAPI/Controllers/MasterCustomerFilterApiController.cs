using JALRINEX.Business;
using JALRINEX.WebAPI;
using JALRINEX.Models;
using log4net;
using Microsoft.Reporting.WebForms;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using JALRINEX.Common;

namespace JALRINEX.WebAPI.Controllers
{
    public class MasterCustomerFilterApiController : ApiController
    {
        /// <summary>
        /// Private, unlike the other controllers, so only the constructor sets it.
        /// </summary>
        ICustomerDetail CustomerDetail { get; set; }
        public MasterCustomerFilterApiController(ICustomerDetail customerDetail)
        {
            this.CustomerDetail = customerDetail;
        }

        /// <summary>
        /// <para>GetCustomerbyFilter method will return the matching customernumber or customer name will be
        ///sent as list to the service. This method is used by Customer Maintenance, Surviellance module</para>
        /// </summary>
        [HttpGet]
        public List<CustomerLookup> GetCustomerbyFilter(string name)
        {
            // ToList forces any deferred query to run here inside the action instead of during
            // serialization.
            return CustomerDetail.GetMasterCustomerLookup(name).ToList();
        }

    }
}
