/*
 * Lists and saves payment terms and finds open invoices for the term change screen. Save rejects a
 * duplicate name before choosing an update or an insert. The invoice methods hand a filter
 * fragment or flags to the Invoice class.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ITerms
    {
        IEnumerable<TermsModel> GetTermsList();
        IEnumerable<BaseLookup> GetTermsListForLookup();
        decimal? GetDiscountForTerm(int termId);
        ResponseModel Save(TermsModel model);
        IEnumerable<TermChangeListModel> GetInvoiceforTermChanges(int clientId, int customerId, string invoiceNo);
        IEnumerable<BaseLookup> getInvoiceNoLookup(int clientId, int customerId);
    }

    /// <summary>
    /// Payment terms and the open invoices whose terms can be changed.
    /// </summary>
    public class Terms : ITerms
    {
        public IEnumerable<TermsModel> GetTermsList()
        {
            return DbHelper.Query<TermsModel>("SELECT Id, TermName, Days, DiscountPercent, DiscountDays, IsActive FROM Terms ORDER BY TermName");
        }

        public IEnumerable<BaseLookup> GetTermsListForLookup()
        {
            // Only active terms appear in the lookup, sorted by name.
            return DbHelper.Query<BaseLookup>("SELECT TermName AS text, Id::text AS value FROM Terms WHERE IsActive ORDER BY TermName");
        }

        public decimal? GetDiscountForTerm(int termId)
        {
            // A null result means either the term has no discount percent or no term has that Id.
            return DbHelper.Scalar<decimal?>("SELECT DiscountPercent FROM Terms WHERE Id = @termId", new { termId });
        }

        public ResponseModel Save(TermsModel model)
        {
            // Names compare regardless of case, and the Id <> @Id test excludes the term being
            // edited, so changing only the case of a term's own name is allowed.
            if (DbHelper.Scalar<bool>("SELECT EXISTS (SELECT 1 FROM Terms WHERE lower(TermName) = lower(@TermName) AND Id <> @Id)", model))
            {
                return new ResponseModel { Id = model.Id, Status = (int)Status.Fail, Message = "Term " + model.TermName + " already exists" };
            }
            var id = model.Id > 0
                ? DbHelper.Scalar<int>(@"UPDATE Terms SET TermName = @TermName, Days = @Days, DiscountPercent = @DiscountPercent, DiscountDays = @DiscountDays,
                    IsActive = @IsActive WHERE Id = @Id RETURNING Id", model)
                : DbHelper.Scalar<int>(@"INSERT INTO Terms (TermName, Days, DiscountPercent, DiscountDays, IsActive)
                    VALUES (@TermName, @Days, @DiscountPercent, @DiscountDays, @IsActive) RETURNING Id", model);
            // An id of 0 reports Term not found and echoes the Id that was sent.
            return id == 0
                ? new ResponseModel { Id = model.Id, Status = (int)Status.Fail, Message = "Term not found" }
                : new ResponseModel { Id = id, Status = (int)Status.Success, Message = "Term saved" };
        }

        public IEnumerable<TermChangeListModel> GetInvoiceforTermChanges(int clientId, int customerId, string invoiceNo)
        {
            // Lists only invoices with an unpaid amount (Amount above PaidAmount). A null or empty
            // invoiceNo is sent as an empty string, which lists all open invoices of the customer.
            return Invoice.Query<TermChangeListModel>(@"i.ClientId = @clientId AND i.CustomerId = @customerId AND i.Amount > i.PaidAmount
                AND (@invoiceNo = '' OR i.InvoiceNo = @invoiceNo) ORDER BY i.InvoiceDate, i.InvoiceNo", new { clientId, customerId, invoiceNo = invoiceNo ?? "" });
        }

        public IEnumerable<BaseLookup> getInvoiceNoLookup(int clientId, int customerId)
        {
            return Invoice.NumberLookup(clientId, customerId, true);
        }
    }
}
