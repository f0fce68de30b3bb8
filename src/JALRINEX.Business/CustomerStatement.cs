/*
 * Builds a customer statement from the aging rows of the customer's invoices as of today and
 * writes those rows to a timestamped CSV in a temp folder. It then mails the file to the addresses
 * on the customer and its contacts. SaveCustomerStatementFile reads the report from
 * GetCustomerStatementReportData, and the mailer takes the path SaveCustomerStatementFile returns,
 * so the three run in that order.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Net.Mail;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface ICustomerStatement
    {
        ReportExportModel GetCustomerStatementReportData(int customerId);
        string SaveCustomerStatementFile(ReportExportModel report, string customerName);
        void sendCustomerStatementToContacts(int customerId, string customerName, string filePath);
    }

    /// <summary>A customer's statement: its address and open invoices, saved as a file and mailed to its contacts.</summary>
    public class CustomerStatement : ICustomerStatement
    {
        public ReportExportModel GetCustomerStatementReportData(int customerId)
        {
            var invoices = Aging.Rows(null, 0, customerId, DateTime.Today);
            // Balance is not read from the table; the sum of the invoice balances above is passed
            // in as a parameter and echoed back as a column.
            var customer = DbHelper.Query<CustomerStatementModel>(@"SELECT Id CustomerId, CustomerNo, CustomerName, Address1, City, Zip,
                @Balance Balance FROM Customer WHERE Id = @customerId", new { customerId, Balance = invoices.Sum(i => i.Balance) });
            var report = ReportKit.Export("Customer Statement", ReportParameters.PDF, null, null, "rptCustomerStatement.rdlc");
            // The invoice list must stay second in this collection, since
            // SaveCustomerStatementFile reads it at index 1.
            report.ReportDataCollection = new List<ReportDataCollectionModel>
            {
                new ReportDataCollectionModel { DataSetName = "CustomerDataSet", ReportData = customer },
                new ReportDataCollectionModel { DataSetName = "StatementDataSet", ReportData = invoices }
            };
            return report;
        }

        public string SaveCustomerStatementFile(ReportExportModel report, string customerName)
        {
            var folder = Path.Combine(Path.GetTempPath(), "jalrinex-statements");
            Directory.CreateDirectory(folder);
            // Keeps only letters and digits of the name, falling back to "Customer" when null;
            // "A&B Co." becomes "ABCo". The timestamp, down to seconds, separates repeated runs.
            var name = new string((customerName ?? "Customer").Where(char.IsLetterOrDigit).ToArray());
            var path = Path.Combine(folder, name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv");
            var lines = new List<string> { "Invoice No,Client,Invoice Date,Due Date,Amount,Balance" };
            // Index 1 is the StatementDataSet entry, and the cast expects ClientAgingListModel
            // rows. Missing dates become empty fields.
            lines.AddRange(report.ReportDataCollection[1].ReportData.Cast<ClientAgingListModel>().Select(i => string.Join(",", new object[] {
                i.InvoiceNo, i.ClientName, i.InvoiceDate?.ToString("MM/dd/yyyy"), i.DueDate?.ToString("MM/dd/yyyy"), i.Amount, i.Balance }.Select(Field))));
            File.WriteAllLines(path, lines);
            return path;
        }

        private static string Field(object value)
        {
            // Text containing a comma, quote or line break is wrapped in quotes with inner quotes
            // doubled, so Smith, "Jr" becomes "Smith, ""Jr""". Other values pass through
            // unchanged, and Convert.ToString turns null into an empty string.
            var text = Convert.ToString(value);
            return text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        public void sendCustomerStatementToContacts(int customerId, string customerName, string filePath)
        {
            // UNION removes duplicates, so an address on both the customer and a contact is mailed
            // once. Null and blank addresses are skipped.
            var emails = DbHelper.Query<string>(@"SELECT Email FROM Customer WHERE Id = @customerId AND COALESCE(Email, '') <> ''
                UNION SELECT Email FROM CustomerContact WHERE CustomerId = @customerId AND COALESCE(Email, '') <> ''", new { customerId });
            // With no recipients nothing is sent and no error is raised.
            if (emails.Count == 0)
            {
                return;
            }
            using (var mail = new MailMessage { Subject = "Statement for " + customerName, Body = "Please find your statement attached." })
            using (var smtp = new SmtpClient())
            {
                // Settings come from the system.net mailSettings section. Only the delivery
                // method, pickup directory and sender are copied onto the client and message.
                var settings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                smtp.DeliveryMethod = settings.DeliveryMethod;
                smtp.PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
                mail.From = new MailAddress(settings.From);
                emails.ForEach(e => mail.To.Add(e));
                mail.Attachments.Add(new Attachment(filePath));
                smtp.Send(mail);
            }
        }
    }
}
