/*
 * Maintains master customer names and addresses through one IMasterCustomerNamesAdderess service.
 * A POST adds or updates a validated entry. A GET lists one customer's entries as a grid response
 * built with the base class PageResults.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.WebAPI.Controllers
{
    public class MasterCustomerNamesAdderessApiController : SearchController
    {
        /// <summary>
        /// This is a public field, not a property like the other controllers' dependencies. It is
        /// set only by the constructor.
        /// </summary>
        public IMasterCustomerNamesAdderess nameaddress;
        public MasterCustomerNamesAdderessApiController(IMasterCustomerNamesAdderess masterCustomerNamesAdderess)
        {
            nameaddress = masterCustomerNamesAdderess;
        }

        [HttpPost]
        public IHttpActionResult CustomerNameAddressAddUpdate(MasterCustomerNameAddressModel cust)
        {
            ResponseModel result;
            // Valid input goes to CustomerNameAddressAddUpdate. Invalid input becomes a
            // Status.Fail ResponseModel with the ModelState messages, and both are returned under
            // a 200 response.
            if (ModelState.IsValid)
            {
                result=nameaddress.CustomerNameAddressAddUpdate(cust);
            }
            else
            {
                result = new ResponseModel()
                {
                    Message = ExtensionHelper.GetErrorMessages(this.ModelState),
                    Status = (int)Status.Fail
                };
            }
            
            return Ok(result);
        }
        [HttpGet]
        public IHttpActionResult GetCustomerNameAddressList([FromUri]CustomerNameandAddressRequestModel model)
        {
            // The request model binds from the query string, and its grid fields are copied for
            // paging.
            var searchRequest = new SearchRequest();
            searchRequest.Draw = model.Draw;
            searchRequest.Start = model.Start;
            searchRequest.Length = model.Length;
            searchRequest.Columns = model.Columns;
            searchRequest.Order = model.Order;
            searchRequest.Search = model.Search;

            // Only CustomerId reaches the service, so the other request fields serve only as grid
            // paging data.
            var data = WrapSearch(nameaddress.GetCustomerNameAddressList(model.CustomerId).ToList(), searchRequest);

            return Ok(data);
        }
        private static CustomerNameAddressResponseModel WrapSearch(ICollection<MasterCustomerNameAddressModel> details, SearchRequest request)
        {
            CustomerNameAddressResponseModel responseModel = new CustomerNameAddressResponseModel();

            responseModel.data = PageResults(details, request);
            responseModel.Draw = request.Draw;
            // Both totals equal the list count handed to PageResults.
            responseModel.recordsFiltered = details.Count;
            responseModel.recordsTotal = details.Count;

            return responseModel;
        }
    }
}
