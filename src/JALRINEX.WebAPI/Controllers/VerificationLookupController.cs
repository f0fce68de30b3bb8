/*
 * Returns the verification option list from the injected IMasterClientSetup for an HTTP GET. The
 * result is copied into a List, so the sequence is read inside the action before serialisation.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class VerificationLookupController : ApiController
    {
        public IMasterClientSetup MasterClientSetup { get; set; }

        public VerificationLookupController(IMasterClientSetup masterClientSetup)
        {
            MasterClientSetup = masterClientSetup;
        }

        [HttpGet]
        public List<BaseLookup> LoadVerification()
        {
            return MasterClientSetup.GetVerificationList().ToList();
        }
    }
}
