/*
 * On GET, looks up the client cash customer lookup model for one client id through IClientCash and
 * returns it directly. The controller makes no checks on the id.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientCashCustomerLookupController : ApiController
    {
        public IClientCash ClientCash { get; set; }

        public ClientCashCustomerLookupController(IClientCash clientCash)
        {
            ClientCash = clientCash;
        }
        [HttpGet]
        
        public ClientMaintenanceClientLookupModel GetCustomerbyClient(int clientId)
        {
            return ClientCash.GetCustomerbyClient(clientId);
            
        }


    }

}
