 namespace JALRINEX.WebAPI.Controllers
{
    #region 

    using JALRINEX.Business;
    using JALRINEX.Models;
    using System.Collections.Generic;
    using System.Web.Http;

    #endregion

    /// <summary>
    /// Master customer lookups. There is one general lookup and a separate one for statements, each
    /// on its own fixed route.
    /// </summary>
    public class CustomerNameLookupController : ApiController
    {
        #region Properties

        private ICustomerDetail CustomerDetail { get; set; }
        #endregion

        #region Constructor
        public CustomerNameLookupController(ICustomerDetail customerDetail)
        {
            CustomerDetail = customerDetail;
        }
		#endregion

        #region Methods

        /// <summary>
        /// Used to get the lookup of master customer.
        /// </summary>
        /// <returns>IEnumerable<BaseLookup>: Returns the lookup of master customer.</returns>
		[HttpGet]
        [Route("api/CustomerNameLookup/GetCustomerforLookup")]
        public IEnumerable<BaseLookup> GetCustomerforLookup()
        {
            return CustomerDetail.GetCustomerforLookup();
        }

        /// <summary>
        /// Used to get the lookup of master customer, for statement
        /// </summary>
        /// <returns>IEnumerable<BaseLookup>: Returns the lookup of master customer to Statements.</returns>
        [HttpGet]
        [Route("api/CustomerNameLookup/GetCustomerLookupforStatements")]
        public IEnumerable<BaseLookup> GetCustomerLookupforStatements()
        {
            // Statements use their own lookup. Do not substitute GetCustomerforLookup here,
            // because the two calls are separate.
            return CustomerDetail.GetCustomerLookupforStatements();
        }
        #endregion

    }
}
