/*
 * BDO reference data: each BDO has a source, and BDOs can be listed with their source name, looked
 * up per source, or saved.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IBDO
    {
        IEnumerable<BDOModel> GetBDOList();
        IEnumerable<BaseLookup> GetBDObySourceId(int sourceId);
        ResponseModel Save(BDOModel model);
    }

    public class BDO : IBDO
    {
        public IEnumerable<BDOModel> GetBDOList()
        {
            // The LEFT JOIN keeps BDOs whose source row is missing; their SourceName comes back
            // null.
            return DbHelper.Query<BDOModel>("SELECT b.*, s.Name AS SourceName FROM BDO b LEFT JOIN Source s ON s.Id = b.SourceId ORDER BY b.Name");
        }

        public IEnumerable<BaseLookup> GetBDObySourceId(int sourceId)
        {
            // Only active BDOs of the given source are offered.
            return RefTable.Lookup<BaseLookup>("BDO", "Name", "IsActive AND SourceId = @sourceId", new { sourceId });
        }

        public ResponseModel Save(BDOModel model)
        {
            return RefTable.Save("BDO", "Name,SourceId,Email,Phone,IsActive", model.Id, model);
        }
    }
}
