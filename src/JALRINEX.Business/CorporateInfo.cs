/*
 * Loads and saves a client's corporate details together with the trade style names attached to
 * them. Reading finds the CorporateInfo row by client id and, when one exists, fills its
 * TradeStyles from the TradeStyle table. Saving runs inside one DbHelper transaction that inserts
 * or updates the row keyed by ClientId and then replaces its whole set of trade styles.
 */
using System.Collections.Generic;
using Dapper;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ICorporateInfo
    {
        ResultModel GetbyClientId(int clientId);
        IEnumerable<TradeStyleModel> GetTradeStyleList(int corporateInfoId);
        ResponseModel Save(CorporateInfoModel model);
    }

    /// <summary>
    /// Corporate information of a client (one row per client) and its trade styles.
    /// </summary>
    public class CorporateInfo : ICorporateInfo
    {
        public ResultModel GetbyClientId(int clientId)
        {
            var model = DbHelper.Single<CorporateInfoModel>("SELECT * FROM CorporateInfo WHERE ClientId = @clientId", new { clientId });
            // When the client has no corporate row, model stays null, the trade style read is
            // skipped, and the null is handed to ClientSql.Result.
            if (model != null)
            {
                model.TradeStyles = GetTradeStyleList(model.Id) as List<TradeStyleModel>;
            }

            return ClientSql.Result(model);
        }

        public IEnumerable<TradeStyleModel> GetTradeStyleList(int corporateInfoId)
        {
            return DbHelper.Query<TradeStyleModel>("SELECT * FROM TradeStyle WHERE CorporateInfoId = @corporateInfoId ORDER BY Id", new { corporateInfoId });
        }

        public ResponseModel Save(CorporateInfoModel model)
        {
            return DbHelper.Transaction((conn, tx) =>
            {
                // The existing row is found by the model's ClientId rather than model.Id, which
                // keeps one row per client. No row gives null, and the ?? turns it into 0, which
                // selects the insert path below.
                var id = conn.ExecuteScalar<int?>("SELECT Id FROM CorporateInfo WHERE ClientId = @ClientId", model, tx) ?? 0;
                // One parameter object serves both statements: Id carries the key found above, and
                // UserId is written to ModifiedBy.
                var values = new
                {
                    Id = id, model.ClientId, model.CompanyTypeId, model.StateOfIncorporationId, model.IncorporationDate, model.FederalTaxId,
                    model.DunsNo, model.FiscalYearEnd, model.YearsInBusiness, model.UserId
                };
                if (id == 0)
                {
                    // RETURNING Id gives back the new key so the trade style rows below can point
                    // at it.
                    id = conn.ExecuteScalar<int>(@"INSERT INTO CorporateInfo (ClientId, CompanyTypeId, StateOfIncorporationId, IncorporationDate, FederalTaxId,
                        DunsNo, FiscalYearEnd, YearsInBusiness, ModifiedBy) VALUES (@ClientId, @CompanyTypeId, @StateOfIncorporationId, @IncorporationDate,
                        @FederalTaxId, @DunsNo, @FiscalYearEnd, @YearsInBusiness, @UserId) RETURNING Id", values, tx);
                }
                else
                {
                    conn.Execute(@"UPDATE CorporateInfo SET CompanyTypeId = @CompanyTypeId, StateOfIncorporationId = @StateOfIncorporationId,
                        IncorporationDate = @IncorporationDate, FederalTaxId = @FederalTaxId, DunsNo = @DunsNo, FiscalYearEnd = @FiscalYearEnd,
                        YearsInBusiness = @YearsInBusiness, ModifiedBy = @UserId, ModifiedDate = now() WHERE Id = @Id", values, tx);
                }

                // Trade styles are replaced wholesale on the same transaction tx. Old rows for
                // this record are deleted and the model's list is inserted again, so a style
                // missing from the list is gone after the save.
                conn.Execute("DELETE FROM TradeStyle WHERE CorporateInfoId = @id", new { id }, tx);
                // A null TradeStyles list counts as empty, so saving with it null deletes every
                // trade style of the record.
                foreach (var tradeStyle in model.TradeStyles ?? new List<TradeStyleModel>())
                {
                    conn.Execute("INSERT INTO TradeStyle (CorporateInfoId, TradeStyleName) VALUES (@id, @TradeStyleName)", new { id, tradeStyle.TradeStyleName }, tx);
                }

                // The id returned is the CorporateInfo key, either found or newly inserted, not
                // the client id.
                return ClientSql.Saved(id);
            });
        }
    }
}
