/*
 * Returns purchase order numbers for one client as BaseLookup items through IOrderList.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;
using JALRINEX.Business;
using JALRINEX.Models;


namespace JALRINEX.WebAPI.Controllers
{
    public class PONumberLookUpApiController : ApiController
    {
        public IOrderList OrderList { get; set; }

        public PONumberLookUpApiController(IOrderList orderList)
        {
            OrderList = orderList;
        }

        [HttpGet]
        public IEnumerable<BaseLookup> GetPONumberLookup(int ClientId)
        {
            try
            {
                // ClientId binds from the query string. Any exception from the service is rethrown
                // unchanged.
                return OrderList.GetPONumberLookup(ClientId);
            }
            catch (Exception)
            {

                throw;
            }
        }
    }
}
