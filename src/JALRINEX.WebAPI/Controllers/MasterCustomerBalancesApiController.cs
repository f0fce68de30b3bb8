/*
 * Updates a customer's credit status per client, singly by POST or in bulk by PUT, and reads
 * customer balances and invoice detail by GET, all through IMasterCustomerBalances. Both update
 * actions answer 200 OK with a ResponseModel. On invalid model state that model carries
 * ExtensionHelper's ModelState error text and Status.Fail, and the service is not called.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using JALRINEX.Models;
using JALRINEX.Business;
using JALRINEX.Repository;
using JALRINEX.Common;

namespace JALRINEX.WebAPI.Controllers
{
    public class MasterCustomerBalancesApiController : ApiController
    {
        public IMasterCustomerBalances CustomerBalance;

        public MasterCustomerBalancesApiController(IMasterCustomerBalances customerBalance)
        {
            CustomerBalance = customerBalance;
        }
        [HttpPost]
        public IHttpActionResult CustomerClientCreditStatusUpdate(CustomeClientCreditCodeUpdateModel custcode)
        {
            var responseModel = new ResponseModel();
            if (ModelState.IsValid)
            {
                // Unlike the bulk update, exceptions thrown by this service call are not caught in
                // this action.
                responseModel = CustomerBalance.CustomerClientCreditStatusUpdate(custcode);
            }
            else
            {// some error occurred while saving - return message
                responseModel.Message = ExtensionHelper.GetErrorMessages(ModelState);
                responseModel.Status = (int)Status.Fail;
            }
            return Ok(responseModel);
        }
        [HttpPut]
        public IHttpActionResult BulkCustomerClientCreditStatusUpdate(IEnumerable<CustomeClientCreditCodeUpdateModel> custcode)
        {
            // Starts as null, so every path below, including the catch, assigns its own
            // ResponseModel before the final Ok.
            ResponseModel responseModel = null;
            try
            {
                if (ModelState.IsValid)
                {
                    responseModel = CustomerBalance.BulkCustomerClientCreditStatusUpdate(custcode);
                }
                else
                {// some error occurred while saving - return message
                    responseModel = new ResponseModel();
                    responseModel.Message = ExtensionHelper.GetErrorMessages(ModelState);
                    responseModel.Status = (int)Status.Fail;
                }
            }
            catch(Exception ex)
            {
                // Any exception thrown inside the try is written to the console and replaced by a
                // fixed failure message. The caller never receives the exception detail.
                Console.Write(ex);
                responseModel = new ResponseModel { Message = "Error updating credit status", Status = (int)Status.Fail };
            }            
            return Ok(responseModel);
        }

        [HttpGet]
        public IEnumerable<MasterCustomerBalancesModel> GetCustomerBalancesList(int CustomerId)
        {
            return CustomerBalance.GetCustomerBalancesList(CustomerId);
        }

        [HttpGet]
        public IEnumerable<BalanceScreenInvoiceViewModel> GetBalanceInvoiceDetail(int ClientId, int CustomerId)
        {
            return CustomerBalance.GetBalanceInvoiceDetail(ClientId, CustomerId);
        }
    }
}
