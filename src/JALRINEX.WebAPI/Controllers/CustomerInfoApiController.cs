/*
 * Returns information for a customer within a client, passing both ids to the injected
 * ICustomerDetail service's GetCustomerInfo and returning its model.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerInfoApiController : ApiController
    {
        public ICustomerDetail CustomerDetail { get; set; }

        public CustomerInfoApiController(ICustomerDetail customerDetail)
        {
            CustomerDetail = customerDetail;
        }

        [HttpGet]
        public CustomerInfoModel GetCustomerInfo(int clientId, int customerID)
        {
            return CustomerDetail.GetCustomerInfo(clientId, customerID);
        }
    }
}
