/*
 * Reads and saves sub-loans and supplies the lookups the sub-loan setup screen needs. Lookup turns
 * a reference table's Name and Id into text and value pairs, while the other lookups query SubLoan
 * and its participants. Save checks that the sub-loan number is unique per client before
 * LoanSql.Upsert builds the insert or update statement.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ISubLoanSetup
    {
        IEnumerable<BaseLookup> GetInterestRateTypeLookup();
        IEnumerable<BaseLookup> GetMinimumInterestFeeTypeLookup();
        IEnumerable<BaseLookup> GetSubLoanLookupbyClient(int clientId);
        IEnumerable<BaseLookup> GetParticipantSubLoanNo(int clientId);
        SubLoanSetupDateLookupModel GetSubLoanSetupDateLookup();
        ResultModel GetSubloanSetupbyId(int id);
        ResponseModel Save(SubLoanSetupModel model);
    }

    /// <summary>
    /// Sub-loan setup: the SubLoan rows of a client and their reference lookups.
    /// </summary>
    public class SubLoanSetup : ISubLoanSetup
    {
        private static List<BaseLookup> Lookup(string table)
        {
            // The table name is concatenated into the SQL, so callers pass only fixed table names;
            // Id is cast to text for the value.
            return DbHelper.Query<BaseLookup>("SELECT Name AS text, Id::text AS value FROM " + table + " ORDER BY Id");
        }

        public IEnumerable<BaseLookup> GetInterestRateTypeLookup()
        {
            return Lookup("InterestRateType");
        }

        public IEnumerable<BaseLookup> GetMinimumInterestFeeTypeLookup()
        {
            return Lookup("MinimumInterestFeeType");
        }

        public IEnumerable<BaseLookup> GetSubLoanLookupbyClient(int clientId)
        {
            // Lists only active sub-loans, labelled as number - name.
            return DbHelper.Query<BaseLookup>(
                "SELECT SubLoanNo || ' - ' || SubLoanName AS text, Id::text AS value FROM SubLoan WHERE ClientId = @clientId AND IsActive ORDER BY SubLoanNo",
                new { clientId });
        }

        public IEnumerable<BaseLookup> GetParticipantSubLoanNo(int clientId)
        {
            // The label falls back to ParticipantName when ParticipantNo is null. The value is the
            // ParticipantSubLoan Id, not the SubLoan Id.
            return DbHelper.Query<BaseLookup>(
                @"SELECT COALESCE(p.ParticipantNo, p.ParticipantName) || ' - ' || s.SubLoanNo AS text, ps.Id::text AS value
                  FROM ParticipantSubLoan ps JOIN SubLoan s ON s.Id = ps.SubLoanId JOIN Participant p ON p.Id = ps.ParticipantId
                  WHERE s.ClientId = @clientId ORDER BY p.ParticipantNo, s.SubLoanNo", new { clientId });
        }

        public SubLoanSetupDateLookupModel GetSubLoanSetupDateLookup()
        {
            // Settlement days are the numbers 1 to 31, given as text for both label and value.
            return new SubLoanSetupDateLookupModel
            {
                SettlementTypeLookup = Lookup("SettlementType"),
                SettlementDayLookup = DbHelper.Query<BaseLookup>("SELECT d::text AS text, d::text AS value FROM generate_series(1, 31) d")
            };
        }

        public ResultModel GetSubloanSetupbyId(int id)
        {
            var model = DbHelper.Single<SubLoanSetupModel>("SELECT * FROM SubLoan WHERE Id = @id", new { id });
            return new ResultModel { Status = model == null ? 0 : 1, Message = model == null ? "Sub-loan not found" : "", Data = model };
        }

        public ResponseModel Save(SubLoanSetupModel model)
        {
            // The Id <> @Id test skips the row being edited. A new model has Id 0, so any existing
            // row with the same client and number blocks it.
            if (DbHelper.Scalar<bool>("SELECT EXISTS (SELECT 1 FROM SubLoan WHERE ClientId = @ClientId AND SubLoanNo = @SubLoanNo AND Id <> @Id)", model))
            {
                return new ResponseModel { Id = model.Id, Status = (int)Status.Fail, Message = "Sub-loan number already exists for this client" };
            }
            model.Status = model.Status ?? "Active";
            // An Id above zero selects UPDATE, otherwise INSERT. The model's property names must
            // match the listed columns, since they become the parameter names.
            var id = DbHelper.Scalar<int>(LoanSql.Upsert("SubLoan", model.Id > 0, "ClientId", "SubLoanNo", "SubLoanName", "LoanTypeId", "IsMasterLoan", "CreditLimit", "AdvanceRate",
                "InterestRate", "InterestRateTypeId", "MinimumInterestFee", "MinimumInterestFeeTypeId", "SettlementTypeId", "StartDate", "MaturityDate", "Status"), model);
            // PostgreSQL reads this as IsActive = (Status = 'Active'), so IsActive follows the
            // saved Status: Active gives true and any other value gives false.
            DbHelper.Execute("UPDATE SubLoan SET IsActive = Status = 'Active' WHERE Id = @id", new { id });
            // An id of 0 is reported as not found.
            return new ResponseModel { Id = id, Status = id > 0 ? 1 : 0, Message = id > 0 ? "Sub-loan saved successfully" : "Sub-loan not found" };
        }
    }

    /// <summary>
    /// Insert or update statements over a column list whose parameters carry the same names.
    /// </summary>
    internal static class LoanSql
    {
        internal static string Upsert(string table, bool update, params string[] columns)
        {
            // Example with table T and columns A, B: update gives UPDATE T SET A = @A, B = @B
            // WHERE Id = @Id RETURNING Id. Insert gives INSERT INTO T (A, B) VALUES (@A, @B)
            // RETURNING Id, leaving Id to the database.
            return update
                ? "UPDATE " + table + " SET " + string.Join(", ", columns.Select(c => c + " = @" + c)) + " WHERE Id = @Id RETURNING Id"
                : "INSERT INTO " + table + " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", columns.Select(c => "@" + c)) + ") RETURNING Id";
        }
    }
}
