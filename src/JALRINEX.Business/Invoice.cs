/*
 * Reads and writes invoices of a client's customers. One base SELECT joins client, customer and
 * terms and computes paid, balance and age, and the internal Query helpers append a condition to
 * it. Save enforces a unique invoice number per client and customer, writes with defaulted dates
 * and sub-loan, and recalculates the assignment the invoice left. InsertInvoice and DeleteInvoice
 * recalculate the assignment affected, keeping Assignment.Amount equal to the sum of its invoices.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IInvoice
    {
        ResponseModel InsertInvoice(InvoiceModel invoicedata);
        ResponseModel DeleteInvoice(int invoiceId);
        IEnumerable<BaseLookup> getInvoiceNoLookup(int clientId, int customerId);
        IEnumerable<InvoiceLookup> getInvoiceLookup(string name);
        InvoiceSearchModel getInvoiceDetails(int invoiceId);
        IEnumerable<InvoiceEligibilityListModel> getInvoiceListForClientMaintenance(InvoiceEligibilityModel invoicesearch);
        IEnumerable<BaseLookup> getCustomerLookUpforInvoiceEligibility(int clientId);
    }

    /// <summary>
    /// Invoices of a client's customers, entered alone or on an assignment.
    /// </summary>
    public class Invoice : IInvoice
    {
        /// <summary>
        /// Ends with WHERE, so every caller must supply a condition, optionally followed by ORDER
        /// BY or LIMIT. AgeDays counts whole days from the invoice date to today, and Balance is
        /// Amount minus PaidAmount.
        /// </summary>
        private const string Select = @"SELECT i.Id, i.Id AS InvoiceId, i.AssignmentId, i.ClientId, c.ClientName, i.CustomerId, cu.CustomerName, i.InvoiceNo,
                i.InvoiceDate, i.DueDate, i.Amount, i.PaidAmount AS Paid, i.Amount - i.PaidAmount AS Balance, i.TermsId AS TermId, t.TermName,
                t.DiscountPercent, i.PONumber, i.IsEligible, (current_date - i.InvoiceDate) AS AgeDays
            FROM Invoice i
            JOIN Client c ON c.Id = i.ClientId
            LEFT JOIN Customer cu ON cu.Id = i.CustomerId
            LEFT JOIN Terms t ON t.Id = i.TermsId
            WHERE ";

        internal static IEnumerable<InvoiceModel> Query(string condition, object param)
        {
            return Query<InvoiceModel>(condition, param);
        }

        internal static List<T> Query<T>(string condition, object param)
        {
            return DbHelper.Query<T>(Select + condition, param);
        }

        internal static int Save(IDbConnection conn, IDbTransaction tx, InvoiceModel invoice)
        {
            // A matching number on another row makes Save return 0 with nothing written; Id <> @Id
            // lets an invoice keep its own number on update.
            if (conn.ExecuteScalar<bool>("SELECT EXISTS (SELECT 1 FROM Invoice WHERE ClientId = @ClientId AND CustomerId = @CustomerId AND InvoiceNo = @InvoiceNo AND Id <> @Id)", invoice, tx))
            {
                return 0;
            }
            // Read before the write so a move to another assignment can be detected; for a new
            // invoice no row matches and this is null.
            var oldAssignmentId = conn.ExecuteScalar<int?>("SELECT AssignmentId FROM Invoice WHERE Id = @Id", invoice, tx);
            // A missing invoice date becomes today. A missing due date is the invoice date plus
            // the term's Days, or plus 0 without a term, so a 30-day term puts it 30 days after
            // the invoice date. The sub-loan is the assignment's, else the client's lowest SubLoan
            // id.
            const string values = @"@ClientId, @CustomerId, @AssignmentId, @InvoiceNo, @PONumber, COALESCE(@InvoiceDate::date, current_date),
                COALESCE(@DueDate, COALESCE(@InvoiceDate::date, current_date) + COALESCE((SELECT Days FROM Terms WHERE Id = @TermId), 0)), @TermId, @Amount,
                COALESCE((SELECT SubLoanId FROM Assignment WHERE Id = @AssignmentId), (SELECT min(Id) FROM SubLoan WHERE ClientId = @ClientId))";
            // Only invoices with nothing paid are updated. A paid or missing invoice returns no
            // row, the scalar defaults to 0, and callers read 0 as failure.
            invoice.Id = invoice.Id > 0
                ? conn.ExecuteScalar<int>("UPDATE Invoice SET (ClientId, CustomerId, AssignmentId, InvoiceNo, PONumber, InvoiceDate, DueDate, TermsId, Amount, SubLoanId) = (" + values +
                    ") WHERE Id = @Id AND PaidAmount = 0 RETURNING Id", invoice, tx)
                : conn.ExecuteScalar<int>("INSERT INTO Invoice (ClientId, CustomerId, AssignmentId, InvoiceNo, PONumber, InvoiceDate, DueDate, TermsId, Amount, SubLoanId) VALUES (" + values +
                    ") RETURNING Id", invoice, tx);
            // Only the assignment the invoice left is recalculated here; the caller handles the
            // new one. For a new invoice the old id is null and the recalculation matches no row.
            if (oldAssignmentId != invoice.AssignmentId)
            {
                UpdateAssignmentAmount(conn, tx, oldAssignmentId);
            }
            return invoice.Id;
        }

        internal static void UpdateAssignmentAmount(IDbConnection conn, IDbTransaction tx, int? assignmentId)
        {
            // Sets the amount to the sum of the assignment's invoice amounts, or 0 once it has
            // none. A null id changes nothing, because Id = NULL matches no row.
            conn.Execute("UPDATE Assignment SET Amount = COALESCE((SELECT sum(Amount) FROM Invoice WHERE AssignmentId = @assignmentId), 0) WHERE Id = @assignmentId", new { assignmentId }, tx);
        }

        public ResponseModel InsertInvoice(InvoiceModel invoicedata)
        {
            var id = DbHelper.Transaction((conn, tx) =>
            {
                var saved = Save(conn, tx, invoicedata);
                // Save only recalculates the assignment the invoice left, so the one it now
                // belongs to is recalculated here, in the same transaction as the write. This also
                // runs when Save returned 0.
                UpdateAssignmentAmount(conn, tx, invoicedata.AssignmentId);
                return saved;
            });
            // A result of 0 covers both a duplicate number and an update of a paid or missing
            // invoice, hence the combined message.
            return id == 0
                ? new ResponseModel { Status = (int)Status.Fail, Message = "Invoice number " + invoicedata.InvoiceNo + " already exists for this customer or the invoice is paid" }
                : new ResponseModel { Id = id, Status = (int)Status.Success, Message = "Invoice saved" };
        }

        public ResponseModel DeleteInvoice(int invoiceId)
        {
            var deleted = DbHelper.Transaction((conn, tx) =>
            {
                // Paid invoices are not deleted. COALESCE makes a deleted invoice without an
                // assignment return 0 instead of null, so null here means no row was deleted.
                var assignmentId = conn.ExecuteScalar<int?>("DELETE FROM Invoice WHERE Id = @invoiceId AND PaidAmount = 0 RETURNING COALESCE(AssignmentId, 0)", new { invoiceId }, tx);
                UpdateAssignmentAmount(conn, tx, assignmentId);
                return assignmentId != null;
            });
            return deleted
                ? new ResponseModel { Id = invoiceId, Status = (int)Status.Success, Message = "Invoice deleted" }
                : new ResponseModel { Id = invoiceId, Status = (int)Status.Fail, Message = "Invoice not found or already paid" };
        }

        public IEnumerable<BaseLookup> getInvoiceNoLookup(int clientId, int customerId)
        {
            return NumberLookup(clientId, customerId, false);
        }

        internal static IEnumerable<BaseLookup> NumberLookup(int clientId, int customerId, bool openOnly)
        {
            // The value is the invoice Id as text. With openOnly false every invoice of the pair
            // is listed; true keeps only those with a balance.
            return DbHelper.Query<BaseLookup>(@"SELECT InvoiceNo AS text, Id::text AS value FROM Invoice
                WHERE ClientId = @clientId AND CustomerId = @customerId AND (Amount > PaidAmount OR NOT @openOnly) ORDER BY InvoiceNo", new { clientId, customerId, openOnly });
        }

        public IEnumerable<InvoiceLookup> getInvoiceLookup(string name)
        {
            // Case-insensitive prefix match returning at most 50 rows; a null name becomes empty
            // and matches every invoice number.
            return Query<InvoiceLookup>("i.InvoiceNo ILIKE @name || '%' ORDER BY i.InvoiceNo LIMIT 50", new { name = name ?? "" });
        }

        public InvoiceSearchModel getInvoiceDetails(int invoiceId)
        {
            // Null when no invoice has this id.
            return Query<InvoiceSearchModel>("i.Id = @invoiceId", new { invoiceId }).FirstOrDefault();
        }

        public IEnumerable<InvoiceEligibilityListModel> getInvoiceListForClientMaintenance(InvoiceEligibilityModel invoicesearch)
        {
            // The casts let PostgreSQL type the parameters when null, and a null customer or
            // invoice number drops that filter. Only open invoices are listed, oldest first.
            return Query<InvoiceEligibilityListModel>(@"i.ClientId = @ClientId AND i.Amount > i.PaidAmount
                AND (@CustomerId::int IS NULL OR i.CustomerId = @CustomerId) AND (@InvoiceNo::text IS NULL OR i.InvoiceNo ILIKE @InvoiceNo || '%')
                ORDER BY i.InvoiceDate, i.InvoiceNo", invoicesearch);
        }

        public IEnumerable<BaseLookup> getCustomerLookUpforInvoiceEligibility(int clientId)
        {
            // Lists each customer that has at least one open invoice of the client, once.
            return DbHelper.Query<BaseLookup>(@"SELECT DISTINCT cu.CustomerName AS text, cu.Id::text AS value FROM Invoice i JOIN Customer cu ON cu.Id = i.CustomerId
                WHERE i.ClientId = @clientId AND i.Amount > i.PaidAmount ORDER BY 1", new { clientId });
        }
    }
}
