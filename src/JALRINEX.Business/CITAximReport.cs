/*
 * Searches and fetches Axim report files through CitFiles, filtering by file name and date range.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface ICITAximReport
    {
        IEnumerable<CitAximListModel> GetAximReportList(CitAximReportSearchModel model);
        DocumentLiteModel GetAximReportById(int id);
    }

    /// <summary>
    /// Axim reports received from CIT.
    /// </summary>
    public class CITAximReport : ICITAximReport
    {
        public IEnumerable<CitAximListModel> GetAximReportList(CitAximReportSearchModel model)
        {
            // An empty or null FileName skips the name filter; otherwise it matches
            // case-insensitively anywhere in the name. FromDate is inclusive, and ToDate is
            // widened by one day so that files stamped at any time on the ToDate day are kept.
            // Either date may be null to leave that side open.
            return CitFiles.List<CitAximListModel>("Axim", @" and (coalesce(@FileName, '') = '' or FileName ilike '%' || @FileName || '%')
                and (@FromDate::timestamp is null or FileDate >= @FromDate) and (@ToDate::timestamp is null or FileDate < @ToDate::timestamp + interval '1 day')", new { model.FileName, model.FromDate, model.ToDate });
        }

        public DocumentLiteModel GetAximReportById(int id)
        {
            return CitFiles.File("Axim", " and Id = @id", new { id });
        }
    }
}
