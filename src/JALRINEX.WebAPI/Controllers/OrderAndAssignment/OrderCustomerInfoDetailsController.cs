/*
 * Returns customer information for one customer and client pair, passing both ids straight to
 * ICustomerDetail.
 */
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;


namespace JALRINEX.WebAPI.Controllers
{
    public class OrderCustomerInfoDetailsController : ApiController
    {
        public ICustomerDetail CustomerDetail { get; set; }

        public OrderCustomerInfoDetailsController(ICustomerDetail customerDetail)
        {
            CustomerDetail = customerDetail;
        }

        [HttpGet]
        public OrderCustomerInformationModel GetCustomerInformation(int CustomerId, int ClientId)
        {
            // Both ints bind from the query string, which is the Web API default for simple types.
            return CustomerDetail.GetCustomerInformation(CustomerId, ClientId);
        }
    }
}
