/*
 * Returns the beginning collateral adjustment amount for one client and sub-loan on HTTP GET, as a
 * bare decimal taken from the injected collateral adjustment service.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class ClientCollateralAdjustmentApiController:ApiController
    {
        public IClientCollateralAdjustment CollateralAdjustment { get; set; }
        
        public ClientCollateralAdjustmentApiController(IClientCollateralAdjustment collateralAdjustment)
        {
            CollateralAdjustment = collateralAdjustment;
        }
        
        [HttpGet]
        public decimal GetBeginningCollateralAdjustment (int ClientId, int SubLoanId)
        {
            return CollateralAdjustment.GetBeginningCollateralAdjustment(ClientId, SubLoanId);
        }
    }
}
