namespace JALRINEX.WebAPI.Controllers
{
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Common;
    using JALRINEX.Models;

    /// <summary>
    /// System Maintenance Api Controller.
    /// </summary>
    public class SystemMaintenanceApiController : ApiController
    {
        /// <summary>
        /// Gets or sets the SystemMaintenance.
        /// </summary>
        public ISystemMaintenance SystemMaintenance { get; set; }

        /// <summary>
        /// Constructor for System Maintenance Controller.
        /// </summary>
        /// <param name="systemMaintenance">ISystemMaintenance model object.</param>
        public SystemMaintenanceApiController(ISystemMaintenance systemMaintenance)
        {
            // Web API can create this only through a dependency resolver that supplies
            // ISystemMaintenance.
            SystemMaintenance = systemMaintenance;
        }

        /// <summary>
        /// API call to get current System Maintenance.
        /// </summary>
        /// <returns>Result Model of System Maintenance.</returns>
        [HttpGet]
        public ResultModel GetCurrentSystemMaintenance()
        {
            // Takes no id, and returns whatever GetSystemMaintenance treats as current.
            return this.SystemMaintenance.GetSystemMaintenance();
        }

        /// <summary>
        /// API call to SAVE System Maintenance Model.
        /// </summary>
        /// <param name="model">System Maintenance model.</param>
        /// <returns>Result Model of System Maintenance.</returns>
        [HttpPost]
        public IHttpActionResult SaveSystemMaintenance(SystemMaintenanceModel model)
        {
            if (ModelState.IsValid)
            {
                // Save runs only when binding and data-annotation validation succeeded.
                return (this.Ok(SystemMaintenance.Save(model)));
            }

            // Invalid input returns HTTP 200 with Status set to Fail, so callers must branch on
            // Status.
            return (Ok(new ResponseModel { Message = this.ModelState.GetErrorMessages(), Status = (int)Status.Fail }));
        }
    }
}
