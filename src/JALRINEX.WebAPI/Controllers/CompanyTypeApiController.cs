namespace JALRINEX.WebAPI.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;

    using JALRINEX.Business;
    using JALRINEX.Models;

    /// <summary>
    /// Class of Company Type.
    /// </summary>
    public class CompanyTypeApiController : ApiController
    {
        /// <summary>
        /// Gets or sets CompanyType.
        /// </summary>
        public ICompanyType CompanyType { get; set; }

        /// <summary>
        /// Constructor for Company Type Controller.
        /// </summary>
        /// <param name="companyType">ICompanyType model object.</param>
        public CompanyTypeApiController(ICompanyType companyType)
        {
            // Web API can create this only through a dependency resolver that supplies
            // ICompanyType.
            CompanyType = companyType;
        }

        // GET: api/CompanyTypeApi
        public List<CompanyTypeModel> Get()
        {
            // Named Get with no attribute, so Web API maps it to HTTP GET by convention.
            return CompanyType.GetCompanyTypeList().ToList();
        }
    }
}
