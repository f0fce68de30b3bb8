/*
 * Returns the line type history rows for one customer through IMasterCustomerCreditInfo on GET.
 * The sequence is passed on without ToList, so whatever the service returns is enumerated when Web
 * API serializes the response.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class CustomerLineTypeHistoryApiController : ApiController
    {
        public IMasterCustomerCreditInfo CreditInfo { get; set; }

        public CustomerLineTypeHistoryApiController(IMasterCustomerCreditInfo creditInfo)
        {
            CreditInfo = creditInfo;
        }
        [HttpGet]
        public IEnumerable<CustomerLineTypeHistoryModel> getCustomerLineTypeHistories(int CustomerId)
        {
            return CreditInfo.getCustomerLineTypeHistories(CustomerId);
        }
    }
}
