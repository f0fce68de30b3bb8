/*
 * Looks up a customer by customer number within one client on HTTP GET and returns the int that
 * the customer detail service gives back.
 */
namespace JALRINEX.WebAPI.Controllers
{
    using JALRINEX.Business;
    using JALRINEX.Models;
    using System.Web.Http;
    
    public class CustomerbyCustomerNoController : ApiController
    {
        private ICustomerDetail CustomerDetail { get; set; }

        public CustomerbyCustomerNoController(ICustomerDetail customerDetail)
        {
            CustomerDetail = customerDetail;
        }

        [HttpGet]
        public int GetCustomerbyCustomerNo(string customerNo, int clientId)
        {
            return CustomerDetail.GetCustomerbyCustomerNo(customerNo, clientId);
        }
    }
}
