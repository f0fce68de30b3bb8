#region

using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Saves a master customer profile.
    /// </summary>
    public class MasterCustomerApiController : ApiController
    {
        #region Properies

        public ICustomerDetail CustomerDetail { get; set; }

        #endregion

        #region Constructor

        public MasterCustomerApiController(ICustomerDetail customerDetail)
        {
            CustomerDetail = customerDetail;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Saves the Customer Profile details.
        /// </summary>
        /// <param name="model">CustomerDetailModel: This contains all the detail related to customer, It consists of property like customer information,document.</param>
        /// <returns>Returns the Ok status with success message.</returns>
        [HttpPost]
        public IHttpActionResult SaveCustomerDetail(CustomerDetailModel model)
        {
            // An invalid model is never saved. Its errors return in an HTTP 200 response with
            // Error status.
            if (ModelState.IsValid)
            {
                return Ok(CustomerDetail.Save(model));
            }
            return Ok(new ResponseModel
            {
                Message = ExtensionHelper.GetErrorMessages(ModelState),
                Status = (short)ActionStatus.Error
            });
        }

        #endregion
    }
}
