/*
 * Looks up the unpaid customers for one client through the injected ICustomerClientList, over HTTP
 * GET, and returns the service's sequence unchanged.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class UnPaidCustomerLookUpApiController : ApiController
    {
        public ICustomerClientList ClientList { get; set; }

        public UnPaidCustomerLookUpApiController(ICustomerClientList clientList)
        {
            ClientList = clientList;
        }

        /// <summary>
        /// ClientId is a simple type, so Web API binds it from the query string.
        /// </summary>
        [HttpGet]
        public IEnumerable<BaseLookupInt> GetUnPaidCustomerLookupforClient(int ClientId)
        {
            return ClientList.GetUnPaidCustomerLookupforClient(ClientId);
        }
    }
}
