/*
 * Lists and fetches batch order files through the shared CitFiles helper. It is given the file
 * kind and, for a single file, an extra SQL condition with its parameters.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IBatchOrderTransmission
    {
        IEnumerable<BatchOrderTransmissionModel> GetBatchOrderList();
        DocumentLiteModel GetBatchOrderFileByName(string fileName);
    }

    /// <summary>
    /// Batch order files transmitted to CIT.
    /// </summary>
    public class BatchOrderTransmission : IBatchOrderTransmission
    {
        public IEnumerable<BatchOrderTransmissionModel> GetBatchOrderList()
        {
            return CitFiles.List<BatchOrderTransmissionModel>("BatchOrder");
        }

        public DocumentLiteModel GetBatchOrderFileByName(string fileName)
        {
            // Matches on the exact file name.
            return CitFiles.File("BatchOrder", " and FileName = @fileName", new { fileName });
        }
    }
}
