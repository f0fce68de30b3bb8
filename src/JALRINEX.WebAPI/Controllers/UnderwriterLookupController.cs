/*
 * Returns the underwriter lookup list from the injected IUnderWriter for an HTTP GET. The result
 * is copied into a List, so the sequence is fully read before it is serialised.
 */
using JALRINEX.Business;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace JALRINEX.WebAPI.Controllers
{
    public class UnderwriterLookupController : ApiController
    {
        public IUnderWriter UWriter { get; set; }

        public UnderwriterLookupController(IUnderWriter underWriter)
        {
            UWriter = underWriter;
        }

        [HttpGet]
        public List<BaseLookup> GetUnderWriterLookup()
        {
            return UWriter.GetUnderWriterLookup().ToList();
        }
    }
}
