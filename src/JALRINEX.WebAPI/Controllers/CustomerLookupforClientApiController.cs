/*
 * Returns the customers linked to one client as integer-keyed lookup entries, through the injected
 * ICustomerClientList service; ToList enumerates the result before it is serialized.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerLookupforClientController : ApiController
    {
        public ICustomerClientList ClientList { get; set; }
        public CustomerLookupforClientController(ICustomerClientList clientList)
        {
            this.ClientList = clientList;
        }

        [HttpGet]
        public List<BaseLookupInt> GetCustomerLookupforClient(int ClientId)
        {
            return ClientList.GetCustomerLookupforClient(ClientId).ToList();
        }
    }
}
