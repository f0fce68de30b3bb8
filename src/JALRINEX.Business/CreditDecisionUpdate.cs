/*
 * Both methods go through CitFiles with the same "CreditDecision" category. One lists the files
 * received. The other fetches a single file by passing an extra SQL condition on FileName, bound
 * as the @fileName parameter.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface ICreditDecisionUpdate
    {
        IEnumerable<CreditDecisionUpdateModel> GetCreditDecisionUpdateList();
        DocumentLiteModel GetCreditDecisionUpdateFileByName(string fileName);
    }

    /// <summary>
    /// Credit decision update files received from CIT.
    /// </summary>
    public class CreditDecisionUpdate : ICreditDecisionUpdate
    {
        public IEnumerable<CreditDecisionUpdateModel> GetCreditDecisionUpdateList()
        {
            return CitFiles.List<CreditDecisionUpdateModel>("CreditDecision");
        }

        public DocumentLiteModel GetCreditDecisionUpdateFileByName(string fileName)
        {
            return CitFiles.File("CreditDecision", " and FileName = @fileName", new { fileName });
        }
    }
}
