/*
 * Joins model-binding validation errors into one HTML string; each error message becomes its own
 * single-item list styled in red.
 */
#region

using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Linq;
using System.Text;

#endregion

namespace JALRINEX.WebAPI.Controllers
{
    /// <summary>
    /// Contains common functionality for the API controllers.
    /// </summary>
    public class BaseApiController : ApiController
    {
        /// <summary>
        /// Entries with no errors add nothing, so a valid model state returns an empty builder
        /// rather than null.
        /// </summary>
        protected StringBuilder GetErrorMesssage(ModelStateDictionary modelState)
        {
            var errorMsgBuilder = new StringBuilder();

            modelState.Values.ToList().ForEach(item =>
            {
                if (item.Errors.Count > 0)
                {
                    item.Errors.ToList().ForEach(err => errorMsgBuilder.AppendFormat("<ul><li style='color:#b94a48'>{0}</li></ul>", err.ErrorMessage));
                }
            });
            return errorMsgBuilder;
        }
    }
}
