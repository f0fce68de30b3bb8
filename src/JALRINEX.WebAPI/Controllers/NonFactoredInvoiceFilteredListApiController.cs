/*
 * Serves non-factored invoice data through INonFactoredInvoice. A GET returns the customer names
 * of one client as int-keyed lookup entries. Two filtered queries take a NonFactoredInvoiceModel
 * in the request body.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class NonFactoredInvoiceFilteredListApiController : ApiController
    {
        public INonFactoredInvoice NonFactoredInvoice { get; set; }
        public NonFactoredInvoiceFilteredListApiController(INonFactoredInvoice nonFactoredInvoice)
        {
            NonFactoredInvoice  = nonFactoredInvoice;
        }

        #region       
        [HttpGet]
        public IEnumerable<BaseLookupInt> GetCustomerNameList(int ClientId)
        {
            return NonFactoredInvoice.GetCustomerNameList(ClientId);
        }

        /// <summary>
        /// The two filtered queries share one filter model and differ here only in verb: PUT for
        /// the customer list and POST for the invoice list. Neither checks ModelState, and both
        /// pass the service's sequence straight to serialization.
        /// </summary>
        [HttpPut]
        public IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredCustomerList(NonFactoredInvoiceModel nonfactor)
        {
            return NonFactoredInvoice.GetNonFactoredFilteredCustomerList(nonfactor);
        }

        [HttpPost]
        public IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredInvoiceList(NonFactoredInvoiceModel nonfactor)
        {
            return NonFactoredInvoice.GetNonFactoredFilteredInvoiceList(nonfactor);
        }
        #endregion
        
    }
}
