/*
 * Tests the CIT file features. Covered are the credit-line change import from the outbound
 * directory, its report list and export, and the download endpoints over stored CitFile rows.
 * SeedFile stores "content of " plus the file name as the file bytes, with RecordCount 3.
 * AssertDownload expects exactly that text back under the same file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Xunit;

namespace JALRINEX.Tests
{
    public class CitTests
    {
        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private static int SeedFile(string type, string name)
        {
            // The stored bytes match the text AssertDownload expects.
            return Api.Scalar<int>("insert into CitFile (FileType, FileName, FileData, RecordCount) values (@type, @name, @data, 3) returning Id",
                new { type, name, data = Encoding.UTF8.GetBytes("content of " + name) });
        }

        private static void AssertDownload(string path, string name)
        {
            var response = Api.Send(HttpMethod.Get, path);
            // The response must carry a Content-Disposition header with the original file name.
            Assert.Equal(name, response.Content.Headers.ContentDisposition.FileName);
            Assert.Equal("content of " + name, response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Cit1_CreditLineChanges()
        {
            var customerNo = Unique("C");
            var customerId = Api.Scalar<int>("insert into Customer (CustomerNo, CustomerName, CreditLimit, LineType) values (@customerNo, 'Acme', 1000, 'Approved') returning Id", new { customerNo });
            var fileName = Unique("clc") + ".csv";
            // Two data rows. R1 matches the seeded customer and raises its line to 5000.00; R2
            // names a customer number that does not exist.
            File.WriteAllText("/home/jalrinexsftp/outbound/" + fileName, "RefactorNo,CustomerNo,Name,LineType,Amount,Date\nR1," + customerNo + ",Acme,Increased,5000.00,2024-03-01\nR2," + Unique("N") + ",Nobody,Approved,10,2024-03-01\n");

            // The returned Id is the batch process used as BatchProcessId in the search below.
            var copy = Api.Post("api/CreditLineChangeStatusApi", new { FileName = fileName, UserId = 1 });
            Assert.Equal(1, (int)copy["Status"]);
            // The matched customer gets the new limit, line type and refactor number. The
            // concatenation shows the limit stored as 5000.00.
            Assert.Equal("5000.00 Increased R1", Api.Scalar<string>("select CreditLimit || ' ' || LineType || ' ' || RefactorCustomerNo from Customer where Id = @customerId", new { customerId }));
            Assert.Equal("Increased 5000.00 1", Api.Scalar<string>("select LineType || ' ' || CreditLimit || ' ' || UserId from CustomerLineTypeHistory where CustomerId = @customerId", new { customerId }));
            // The unmatched R2 row puts the batch in "Exception" status.
            Assert.Equal("Exception", (string)Api.Get("api/CreditLineChangeStatusApi").Single(b => (string)b["FileName"] == fileName)["Status"]);

            // A paged grid request. The search value is the customer number in lower case, so
            // matching ignores letter case.
            var search = new
            {
                BatchProcessId = (int)copy["Id"], Draw = 1, Start = 0, Length = 10, reportType = "Excel",
                Columns = new[] { new { Data = "customerName" } }, Order = new[] { new { Column = 0, Dir = "asc" } }, Search = new { Value = customerNo.ToLower() }
            };
            var list = Api.Put("api/CITCreditLineChangesApi", search);
            // recordsTotal counts both imported rows, while data holds only the one that matches
            // the search.
            Assert.Equal(2, (int)list["recordsTotal"]);
            var row = list["data"].Single();
            Assert.Equal(new[] { 1000m, 5000m }, new[] { (decimal)row["OldLineAmount"], (decimal)row["NewLineAmount"] });
            // POST with the same body returns the Excel export. It contains the unmatched row's
            // name, so the export is not limited to the search match.
            Assert.Contains("Nobody", Api.Send(HttpMethod.Post, "api/CITCreditLineChangesApi", search).Content.ReadAsStringAsync().Result);

            var userId = Api.Scalar<int>("insert into AppUser (UserName) values (@name) returning Id", new { name = Unique("u") });
            Api.Sql("insert into ScreenAccess (UserId, ScreenId) values (@userId, 14)", new { userId });
            // A user whose only screen access is screen 14 gets a single refactor maintenance
            // type.
            Assert.Equal("Credit Line Changes", (string)Api.Get("api/RefactorMaintenanceTypeLookup?userId=" + userId).Single()["text"]);
        }

        [Fact]
        public void Cit1_CopyMissingFileFails()
        {
            var fileName = Unique("none") + ".csv";
            Assert.Equal(0, (int)Api.Post("api/CreditLineChangeStatusApi", new { FileName = fileName, UserId = 1 })["Status"]);
            // A missing source file reports Status 0 and stores no CitFile row.
            Assert.Equal(0, Api.Scalar<int>("select count(*) from CitFile where FileName = @fileName", new { fileName }));
        }

        [Fact]
        public void Cit2_AximReports()
        {
            var name = Unique("axim") + ".pdf";
            var id = SeedFile("Axim", name);
            // Same name under another file type; the Axim search must return only the Axim row.
            SeedFile("CreditDecision", name);
            Assert.Equal(id, (int)Api.Post("api/CitAximReportApi", new { FileName = name }).Single()["Id"]);
            AssertDownload("api/CitAximReportApi/" + id, name);
        }

        [Fact]
        public void Cit3_CreditDecisionUpdates()
        {
            var name = Unique("cdu") + ".txt";
            SeedFile("CreditDecision", name);
            // RecordCount 3 comes from SeedFile.
            Assert.Equal(3, (int)Api.Post("api/CreditDecisionUpdateApi").Single(f => (string)f["FileName"] == name)["RecordCount"]);
            AssertDownload("api/CreditDecisionUpdateApi?fileName=" + name, name);
        }

        [Fact]
        public void Cit4_BatchOrderTransmissions()
        {
            var name = Unique("bot") + ".txt";
            SeedFile("BatchOrder", name);
            Assert.Contains(Api.Get("api/BatchOrderTransmissionApi"), f => (string)f["FileName"] == name);
            AssertDownload("api/BatchOrderTransmissionApi?fileName=" + name, name);
        }
    }
}
