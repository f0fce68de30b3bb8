#region 

using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Searches customer-client relationships and loads the detail of a single relationship.
    /// </summary>
    public class CustomerClientRelationshipFilteredApiController : ApiController
    {
        #region Properies

        public ICustomerClientRelationship CustClientRelationship { get; set; }

        #endregion

        #region Constructor
        public CustomerClientRelationshipFilteredApiController(ICustomerClientRelationship custClientRelationship)
        {
            CustClientRelationship = custClientRelationship;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Used to get the list of Master Customer based on the filter of Phone Number and Customer name.
        /// </summary>
        /// <param name="Phone">String: This is the value of Phone number with which lists of customer extract.</param>
        /// <param name="searchTerm">String: This is the value of Customer name with which lists of customer extract.</param>
        /// <returns>Returns the list of matching Master customer.</returns>
        [HttpGet]
        public IEnumerable<MasterCustomerLiteModel> GetCustomerClientRelationshipFilteredList(string Phone, string searchTerm)
        {
            // Phone and searchTerm are passed on unchanged. This controller does no trimming or
            // normalising of either filter.
            return CustClientRelationship.GetCustomerClientRelationshipFilteredList(Phone, searchTerm);
        }

        /// <summary>
        /// Used to get the Customer Client Relationship detail.
        /// </summary>
        /// <param name="id">int: This is the value of CustomerClientRelationshipId, with which the details of customer-client relationship will extract.</param>
        /// <returns>Returns the Model containing customer-client relationship detail for the given CustomerClientRelationshipId.</returns>

        [HttpGet]
        public CustomerClientRelationshipModel GetCustClientDetail(int id)
        {
            // id is a CustomerClientRelationshipId, not a customer id or a client id. Passing one
            // of those would look up the wrong record.
            return CustClientRelationship.GetCustClientDetail(id);
        }
        #endregion
    }
}
