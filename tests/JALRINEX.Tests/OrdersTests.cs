/*
 * Tests for orders, the pending, history and archive order queues, assignments, invoices and
 * terms. There is no shared constructor; each test calls Seed for its own client, customer and
 * client-customer link. The Order and Assignment helpers insert rows with SQL so each queue
 * endpoint has known contents. Tests end by reading the database directly to confirm what each
 * call changed.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JALRINEX.Tests
{
    public class OrdersTests
    {
        /// <summary>
        /// Returns a fresh eight-hex-character string on every call, so each PO, invoice and
        /// assignment number in a test is distinct.
        /// </summary>
        private static string Tag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Returns the two ids as [clientId, customerId], the layout Order and the tests index
        /// into. The link row carries TermsId 1, which Orders1 later expects on a new order.
        /// </summary>
        private static int[] Seed()
        {
            var tag = Tag();
            var clientId = Api.Scalar<int>("INSERT INTO Client (ClientNo, ClientName) VALUES (@tag, 'Client ' || @tag) RETURNING Id", new { tag });
            var customerId = Api.Scalar<int>("INSERT INTO Customer (CustomerNo, CustomerName) VALUES (@tag, 'Customer ' || @tag) RETURNING Id", new { tag });
            Api.Sql("INSERT INTO ClientCustomer (ClientId, CustomerId, TermsId) VALUES (@clientId, @customerId, 1)", new { clientId, customerId });
            return new[] { clientId, customerId };
        }

        /// <summary>
        /// Fixed amount of 150, Pending and unarchived unless stated, so callers only vary status
        /// and archive state.
        /// </summary>
        private static int Order(int[] ids, string po, string status = "Pending", bool archived = false)
        {
            return Api.Scalar<int>(@"INSERT INTO Orders (ClientId, CustomerId, PONumber, Amount, Status, IsArchived) VALUES (@clientId, @customerId, @po, 150, @status, @archived) RETURNING Id",
                new { clientId = ids[0], customerId = ids[1], po, status, archived });
        }

        /// <summary>
        /// Also attaches one 400 invoice to the assignment. Orders8 relies on that invoice for its
        /// TotalAmount and for its purge check.
        /// </summary>
        private static int Assignment(int clientId, string status, bool archived = false)
        {
            var id = Api.Scalar<int>("INSERT INTO Assignment (ClientId, AssignmentNo, Status, IsArchived) VALUES (@clientId, 'A' || @tag, @status, @archived) RETURNING Id",
                new { clientId, tag = Tag(), status, archived });
            Api.Sql("INSERT INTO Invoice (ClientId, AssignmentId, InvoiceNo, Amount) VALUES (@clientId, @id, @no, 400)", new { clientId, id, no = Tag() });
            return id;
        }

        /// <summary>
        /// Fails the test unless the reply is 200, then returns the body as text.
        /// </summary>
        private static string Export(HttpMethod method, string path, object body = null)
        {
            var response = Api.Send(method, path, body);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Paged search body with an empty search value and reportType Excel, so the same object
        /// works for list and export endpoints. PONumber stays null unless given.
        /// </summary>
        private static object Search(int clientId, string po = null)
        {
            return new { ClientId = clientId, PONumber = po, Draw = 1, Start = 0, Length = 10, Search = new { Value = "" }, reportType = "Excel" };
        }

        [Fact]
        public void Orders1_NewOrder()
        {
            var ids = Seed();
            var po = "PO" + Tag();
            // PUT checks a single order line and returns Status 1 here.
            // Rule_InvalidOrderAndEmptySelectionRefused shows a line with only an Amount gets 0.
            var valid = Api.Put("api/OrderApi", new { PONumber = po, OrderDate = "2024-05-01", Amount = 10 });
            Assert.Equal(1, (int)valid["Status"]);
            var result = Api.Post("api/OrderApi", new { ClientId = ids[0], CustomerId = ids[1], UserId = 1, Orders = new[] { new { PONumber = po, OrderDate = "2024-05-01", Amount = 250.5 } } });
            Assert.Equal(1, (int)result["Status"]);
            // Status, amount and TermsId are read back as one string. The order starts Pending,
            // the amount is stored as 250.50, and the terms come from the client-customer link
            // because none was posted.
            Assert.Equal("Pending|250.50|1", Api.Scalar<string>("SELECT Status || '|' || Amount || '|' || TermsId FROM Orders WHERE PONumber = @po", new { po }));
        }

        [Fact]
        public void Orders2_ClientOrders()
        {
            var ids = Seed();
            var po = "PO" + Tag();
            // Saving a client order with customer fields also updates the existing customer row,
            // which is checked through City next.
            var saved = Api.Post("api/ClientOrderApi", new { ClientId = ids[0], CustomerId = ids[1], CustomerName = "Renamed " + po, City = "Dayton", Orders = new[] { new { PONumber = po, OrderDate = "2024-05-01", Amount = 80 } } });
            Assert.Equal(1, (int)saved["Status"]);
            Assert.Equal("Dayton", Api.Scalar<string>("SELECT City FROM Customer WHERE Id = @id", new { id = ids[1] }));
            Assert.Contains(Api.Get("api/ClientOrderApi"), o => (string)o["PONumber"] == po);
            var filtered = Api.Post("api/ClientOrderCustomerFilteredListApi", new { ClientId = ids[0], CustomerName = "Renamed", Draw = 1, Length = 10, Search = new { Value = "" } });
            // Only this test's customer was renamed with the "Renamed" prefix under this client,
            // so exactly one record matches.
            Assert.Equal(1, (int)filtered["recordsTotal"]);
            Assert.Equal("Renamed " + po, (string)Api.Get("api/CustomerSelectByNameApi?customerName=" + ids[1])[0]["CustomerName"]);
            Assert.Equal("Dayton", (string)Api.Get("api/CustomerSelectByNumberApi?customerId=" + ids[1])[0]["City"]);
        }

        [Fact]
        public void Orders3_PendingOrders()
        {
            var ids = Seed();
            var po = "PO" + Tag();
            // One Pending and one Approved order are created; the pending list must return only
            // the first.
            var id = Order(ids, po);
            Order(ids, "PO" + Tag(), "Approved");
            var list = Api.Post("api/OrderPendingListApi", Search(ids[0]));
            Assert.Equal(id, (int)list["data"].Single()["Id"]);
            var lookups = Api.Get("api/OrderPendingListApi")["Data"];
            Assert.Contains(lookups["ClientLookup"], c => (string)c["value"] == ids[0].ToString());
            Assert.Contains(lookups["CustomerLookup"], c => (string)c["value"] == ids[1].ToString());
            // The lookup must hold at least one reason code with text.
            Assert.Contains(lookups["ReasonCodeLookup"], r => (string)r["text"] != null);
            Assert.Single(Api.Get("api/ClientOrderPendingListApi?clientId=" + ids[0])["Data"]["CustomerLookup"]);
            Assert.Equal(1, (int)Api.Post("api/ClientOrderPendingListApi", Search(ids[0]))["recordsTotal"]);
            var reason = Api.Scalar<int>("SELECT Id FROM OrderReasonCode WHERE ReasonCode = 'CL'");
            // Sets the reason code on every order in Ids; here that is just the one pending order.
            Assert.Equal(1, (int)Api.Put("api/OrderPendingUpdateReasonApi", new { Ids = new[] { id }, ReasonCodeId = reason, UserId = 1 })["Status"]);
            Assert.Equal(reason, Api.Scalar<int>("SELECT ReasonCodeId FROM Orders WHERE Id = @id", new { id }));
            Assert.Contains(po, Export(HttpMethod.Post, "api/PendingOrderExportApi", Search(ids[0])));
            Assert.Contains(po, Export(HttpMethod.Post, "api/ClientPendingOrderExportApi", Search(ids[0])));
            // This queue export is not scoped to a client, so the test only checks that its PO
            // appears among the rest.
            Assert.Contains(po, Export(HttpMethod.Get, "api/PendingOrderQueueExportApi?reportType=Excel"));
            // PUT on the pending list archives the selected orders rather than deleting them.
            Assert.Equal(1, (int)Api.Put("api/OrderPendingListApi", new { Ids = new[] { id }, UserId = 1 })["Status"]);
            Assert.True(Api.Scalar<bool>("SELECT IsArchived FROM Orders WHERE Id = @id", new { id }));
        }

        [Fact]
        public void Orders4_OrderHistory()
        {
            var ids = Seed();
            var po = "PO" + Tag();
            Order(ids, po, "Approved");
            Order(ids, "PO" + Tag());
            // History is the reverse of the pending case: the Approved order is listed and the
            // Pending one is not.
            var list = Api.Post("api/OrderHistoryListApi", Search(ids[0]));
            Assert.Equal(po, (string)list["data"].Single()["PONumber"]);
            Assert.Contains(Api.Get("api/OrderHistoryListApi")["Data"]["ClientLookup"], c => (int)c["value"] == ids[0]);
            Assert.DoesNotContain(Api.Get("api/OrderHistoryRelatedStatusLookupApi"), s => (string)s["value"] == "Pending");
            Assert.Single(Api.Get("api/ClientOrderHistoryListApi?clientId=" + ids[0])["Data"]["CustomerLookup"]);
            Assert.Equal(1, (int)Api.Post("api/ClientOrderHistoryListApi", Search(ids[0]))["recordsTotal"]);
            Assert.Contains(po, Export(HttpMethod.Post, "api/OrderHistoryExportApi", Search(ids[0])));
            // The query string asks for PDF, while the body's reportType says Excel.
            Assert.Contains(po, Export(HttpMethod.Put, "api/OrderHistoryFilteredExportApi?reportType=PDF", Search(ids[0])));
            Assert.Contains(po, Export(HttpMethod.Post, "api/ClientOrderHistoryExportApi", Search(ids[0])));
        }

        [Fact]
        public void Orders5_OrderArchive()
        {
            var ids = Seed();
            var po = "PO" + Tag();
            // Created already archived, so it appears only in the archive list.
            var id = Order(ids, po, "Pending", true);
            Assert.Contains(Api.Get("api/OrderArchiveListApi")["Data"]["ClientLookup"], c => (int)c["value"] == ids[0]);
            Assert.Equal(id, (int)Api.Post("api/OrderArchiveListApi", Search(ids[0]))["data"].Single()["Id"]);
            Assert.Contains(po, Export(HttpMethod.Post, "api/OrderArchiveExportApi", Search(ids[0])));
            // PUT on the archive list removes the order for good, leaving no row with that id.
            Assert.Equal(1, (int)Api.Put("api/OrderArchiveListApi", new { Ids = new[] { id } })["Status"]);
            Assert.Equal(0, Api.Scalar<int>("SELECT count(*) FROM Orders WHERE Id = @id", new { id }));
        }

        [Fact]
        public void Orders6_OrderLookups()
        {
            var ids = Seed();
            var po = "PO" + Tag();
            Order(ids, po);
            // The general reason-code list must be longer than the one offered for pending orders.
            Assert.True(Api.Get("api/OrderReasonCodeLookUpApi").Count() > Api.Get("api/PendingOrderReasonCodeLookUpApi").Count());
            Assert.Equal(po, (string)Api.Get("api/PONumberLookUpApi?ClientId=" + ids[0]).Single()["text"]);
        }

        [Fact]
        public void Orders7_Assignments()
        {
            var ids = Seed();
            var no = "I" + Tag();
            // One submitted invoice of 300 is sent with the assignment, and the assignment's
            // Amount is expected to be computed from it.
            var saved = Api.Post("api/AssignmentApi", new { ClientId = ids[0], DocumentTypeId = 1, IsSubmitted = true, Invoices = new[] { new { ClientId = ids[0], CustomerId = ids[1], InvoiceNo = no, InvoiceDate = "2024-04-01", Amount = 300, TermId = 1 } } });
            var id = (int)saved["Id"];
            Assert.Equal(300m, Api.Scalar<decimal>("SELECT Amount FROM Assignment WHERE Id = @id", new { id }));
            Assert.Equal("Submitted", (string)Api.Get("api/AssignmentApi?AssignmentId=" + id + "&screenAccessbility=View")["StatusName"]);
            Assert.Equal(no, (string)Api.Get("api/AssignmentDetailApi?assignmentId=" + id)["Data"]["Invoices"][0]["InvoiceNo"]);
            // The due date is 30 days after the 2024-04-01 invoice date under TermId 1, giving
            // 2024-05-01.
            Assert.Equal("2024-05-01", ((DateTime)Api.Get("api/AssignmentInvoiceListApi?AssignmentId=" + id)[0]["DueDate"]).ToString("yyyy-MM-dd"));
            Assert.NotEmpty(Api.Get("api/AssignmentDocTypeLookUpApi"));
            // A second assignment left in "New" must show up in the non-submitted lookup.
            var draft = Assignment(ids[0], "New");
            Assert.Contains(Api.Get("api/AssignmentNumberNonSubmittedLookUpApi"), a => (int)a["value"] == draft);
            var approval = Api.Put("api/AssignmentApprovalApi", new { Draw = 1, Length = 0, Search = new { Value = "" } });
            Assert.Contains(approval["data"], a => (int)a["Id"] == id);
            // The total covers every assignment awaiting approval, so it can only be checked as at
            // least this one's 300.
            Assert.True((decimal)Api.Get("api/AssignmentApprovalApi") >= 300m);
            // Approval moves the assignment to Approved and out of the approval queue.
            Assert.Equal(1, (int)Api.Post("api/AssignmentApprovalApi", new { AssignmentId = id, IsApproved = true, Notes = "ok", UserId = 1 })["Status"]);
            Assert.Equal("Approved", Api.Scalar<string>("SELECT Status FROM Assignment WHERE Id = @id", new { id }));
            Assert.DoesNotContain(Api.Put("api/AssignmentApprovalApi", new { Draw = 1, Length = 0, Search = new { Value = "" } })["data"], a => (int)a["Id"] == id);
        }

        [Fact]
        public void Orders8_AssignmentArchive()
        {
            var ids = Seed();
            // Two archived assignments are created: one to restore and one to purge.
            var restore = Assignment(ids[0], "Approved", true);
            var purge = Assignment(ids[0], "Approved", true);
            Assert.Contains(Api.Get("api/AssignmentArchiveListApi"), a => (int)a["value"] == restore);
            var list = Api.Post("api/AssignmentArchiveListApi", new { ClientId = ids[0], Draw = 1, Length = 10, Search = new { Value = "" } });
            Assert.Equal(2, (int)list["recordsTotal"]);
            // The 400 comes from the invoice the Assignment helper attaches.
            Assert.Equal(400m, (decimal)list["data"][0]["TotalAmount"]);
            Assert.Contains("Client", Export(HttpMethod.Post, "api/AssignmentArchiveExportListApi", new { ClientId = ids[0], Draw = 1 }));
            // Restoring clears the archive flag, so the assignment is no longer archived.
            Assert.Equal(1, (int)Api.Put("api/AssignmentArchiveRestoreApi", new { Ids = new[] { restore } })["Status"]);
            Assert.False(Api.Scalar<bool>("SELECT IsArchived FROM Assignment WHERE Id = @restore", new { restore }));
            // Both ids are sent to the purge, but only one row survives. The purged one's invoices
            // are also gone, so the restored, no longer archived assignment is the one kept.
            Assert.Equal(1, (int)Api.Put("api/AssignmentArchiveListApi", new { Ids = new[] { purge, restore } })["Status"]);
            Assert.Equal(1, Api.Scalar<int>("SELECT count(*) FROM Assignment WHERE Id IN (@purge, @restore)", new { purge, restore }));
            Assert.Equal(0, Api.Scalar<int>("SELECT count(*) FROM Invoice WHERE AssignmentId = @purge", new { purge }));
        }

        [Fact]
        public void Orders9_Invoices()
        {
            var ids = Seed();
            var no = "I" + Tag();
            // A 500 invoice dated 40 days back; 120 is then paid through SQL.
            var saved = Api.Put("api/InvoiceApi", new { ClientId = ids[0], CustomerId = ids[1], InvoiceNo = no, InvoiceDate = DateTime.Today.AddDays(-40), Amount = 500 });
            var id = (int)saved["Id"];
            Api.Sql("UPDATE Invoice SET PaidAmount = 120 WHERE Id = @id", new { id });
            Assert.Equal(id, (int)Api.Get("api/InvoiceNoLookupApi?ClientId=" + ids[0] + "&CustomerId=" + ids[1]).Single()["value"]);
            Assert.Equal(id, (int)Api.Post("api/InvoiceNoLookupApi?name=" + no).Single()["InvoiceId"]);
            // The balance is the open amount: 500 - 120 = 380.
            Assert.Equal(380m, (decimal)Api.Put("api/InvoiceNoLookupApi", new { InvoiceId = id })["Balance"]);
            var eligibility = Api.Get("api/InvoiceEligibilityListApi/getInvoiceListForClientMaintenance?ClientId=" + ids[0]).Single();
            // The age is counted from the invoice date set 40 days before today.
            Assert.Equal(40, (int)eligibility["AgeDays"]);
            Assert.Equal(ids[1].ToString(), (string)Api.Get("api/InvoiceEligibilityListApi/getCustomerLookUpforInvoiceEligibility?clientId=" + ids[0]).Single()["value"]);
            var open = Api.Put("api/InvoiceApi", new { ClientId = ids[0], CustomerId = ids[1], InvoiceNo = no + "B", Amount = 10 });
            // The unpaid invoice returns Status 1 and the one with 120 paid returns 0.
            Assert.Equal(1, (int)Api.Get("api/InvoiceApi?InvoiceId=" + open["Id"])["Status"]);
            Assert.Equal(0, (int)Api.Get("api/InvoiceApi?InvoiceId=" + id)["Status"]);
            var assignment = Api.Scalar<int>("INSERT INTO Assignment (ClientId) VALUES (@clientId) RETURNING Id", new { clientId = ids[0] });
            // Saving an invoice with an AssignmentId raises the assignment's Amount from nothing
            // to 70.
            var moved = (int)Api.Put("api/InvoiceApi", new { ClientId = ids[0], CustomerId = ids[1], InvoiceNo = no + "M", Amount = 70, AssignmentId = assignment })["Id"];
            Assert.Equal(70m, Api.Scalar<decimal>("SELECT Amount FROM Assignment WHERE Id = @assignment", new { assignment }));
            // The same invoice is re-saved by Id without an AssignmentId, which detaches it and
            // brings the assignment's Amount back to 0.
            Api.Put("api/InvoiceApi", new { Id = moved, ClientId = ids[0], CustomerId = ids[1], InvoiceNo = no + "M", Amount = 70 });
            Assert.Equal(0m, Api.Scalar<decimal>("SELECT Amount FROM Assignment WHERE Id = @assignment", new { assignment }));
        }

        [Fact]
        public void Orders10_Terms()
        {
            var ids = Seed();
            var name = "Net " + Tag();
            var saved = Api.Post("api/TermsApi", new { TermName = name, Days = 45, DiscountPercent = 1.5, DiscountDays = 15, IsActive = true });
            var termId = (int)saved["Id"];
            Assert.Contains(Api.Get("api/TermsApi"), t => (string)t["TermName"] == name);
            Assert.Contains(Api.Get("api/TermsLookup"), t => (string)t["text"] == name);
            // GET with a TermId returns the term's discount percent.
            Assert.Equal(1.5m, (decimal)Api.Get("api/TermsApi?TermId=" + termId));
            // The same name in upper case is refused, so term names are unique regardless of case.
            Assert.Equal(0, (int)Api.Post("api/TermsApi", new { TermName = name.ToUpper(), Days = 10 })["Status"]);
            var no = "I" + Tag();
            // Two invoices on the new term; the second is then fully paid, so only the first stays
            // open.
            Api.Sql("INSERT INTO Invoice (ClientId, CustomerId, InvoiceNo, Amount, TermsId) VALUES (@clientId, @customerId, @no, 90, @termId), (@clientId, @customerId, @paid, 50, @termId)",
                new { clientId = ids[0], customerId = ids[1], no, paid = no + "P", termId });
            Api.Sql("UPDATE Invoice SET PaidAmount = Amount WHERE InvoiceNo = @paid", new { paid = no + "P" });
            // Both the GET and the POST must list only the open invoice.
            var invoices = Api.Get("api/TermChangeInvoiceApi?clientId=" + ids[0] + "&customerId=" + ids[1]);
            Assert.Equal(name, (string)invoices.Single()["TermName"]);
            Assert.Equal(no, (string)Api.Post("api/TermChangeInvoiceApi", new { ClientId = ids[0], CustomerId = ids[1] }).Single()["text"]);
        }

        [Fact]
        public void Rule_DuplicateInvoiceNumberRefused()
        {
            var ids = Seed();
            var invoice = new { ClientId = ids[0], CustomerId = ids[1], InvoiceNo = "I" + Tag(), Amount = 5 };
            Assert.Equal(1, (int)Api.Put("api/InvoiceApi", invoice)["Status"]);
            // Resending an identical invoice number for the same client and customer is refused.
            Assert.Equal(0, (int)Api.Put("api/InvoiceApi", invoice)["Status"]);
            // An assignment carrying the duplicate invoice is refused as a whole, and no
            // Assignment row is left behind.
            Assert.Equal(0, (int)Api.Post("api/AssignmentApi", new { ClientId = ids[0], Invoices = new[] { invoice } })["Status"]);
            Assert.Equal(0, Api.Scalar<int>("SELECT count(*) FROM Assignment WHERE ClientId = @clientId", new { clientId = ids[0] }));
        }

        [Fact]
        public void Rule_NewCustomerOnClientOrderIsQueued()
        {
            var ids = Seed();
            var name = "New " + Tag();
            // Sending a customer name with no CustomerId saves the order without creating a
            // customer.
            Assert.Equal(1, (int)Api.Post("api/ClientOrderApi", new { ClientId = ids[0], CustomerName = name, Orders = new[] { new { PONumber = "P", OrderDate = "2024-05-01", Amount = 5 } } })["Status"]);
            Assert.Equal(0, Api.Scalar<int>("SELECT count(*) FROM Customer WHERE CustomerName = @name", new { name }));
            // Instead, a queue row holds the name and points at the order, whose CustomerId stays
            // null.
            Assert.Equal(1, Api.Scalar<int>("SELECT count(*) FROM CustomerQueue q JOIN Orders o ON o.Id = q.OrderId AND o.CustomerId IS NULL WHERE q.CustomerName = @name", new { name }));
            Assert.Contains(Api.Get("api/ClientOrderApi"), o => (string)o["CustomerName"] == name);
        }

        [Fact]
        public void Rule_OnlySubmittedAssignmentsAreDecidedAndApprovedOnesAreLocked()
        {
            var ids = Seed();
            var draft = Assignment(ids[0], "New");
            // An assignment still in "New" cannot be approved.
            Assert.Equal(0, (int)Api.Post("api/AssignmentApprovalApi", new { AssignmentId = draft, IsApproved = true })["Status"]);
            var approved = Assignment(ids[0], "Approved");
            // An Approved assignment cannot be saved again.
            Assert.Equal(0, (int)Api.Post("api/AssignmentApi", new { Id = approved, ClientId = ids[0] })["Status"]);
        }

        [Fact]
        public void Rule_InvalidOrderAndEmptySelectionRefused()
        {
            // An order line with only an Amount fails the check that Orders1 passes.
            Assert.Equal(0, (int)Api.Put("api/OrderApi", new { Amount = 10 })["Status"]);
            // An empty Ids array is refused.
            Assert.Equal(0, (int)Api.Put("api/OrderPendingListApi", new { Ids = new int[0] })["Status"]);
        }
    }
}
