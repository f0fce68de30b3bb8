/*
 * Imports credit line change files from an SFTP server and exposes the stored files and their
 * rows. CopyFileFromSFTP downloads one named file and parses its comma-separated lines. In one
 * DbHelper transaction it stores the raw bytes in CitFile and one CitCreditLineChange row per
 * line, then matches customers, writes history and updates Customer. The listing, query and export
 * methods read those tables back, and CitFiles lists and fetches CitFile rows of any file type.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Text;
using Dapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using Renci.SshNet;

namespace JALRINEX.Business
{
    public interface IRefactorMaintenance
    {
        IEnumerable<BaseLookup> GetLookupForRefactorMaintenanceType(int userId);
        IEnumerable<BatchProcessModel> GetCreditLineChangeStatus();
        ResponseModel CopyFileFromSFTP(BatchProcessModel batchprocess);
        IEnumerable<CITCreditLineChangesModel> GetCITCreditLineChanges(CITCreditLineChangesModel model);
        ReportExportModel ExportCITCreditLineChanges(CITCreditLineChangesModel model);
    }

    /// <summary>
    /// CIT refactor maintenance: credit line change files fetched from CIT's SFTP server and applied to customers.
    /// </summary>
    public class RefactorMaintenance : IRefactorMaintenance
    {
        public IEnumerable<BaseLookup> GetLookupForRefactorMaintenanceType(int userId)
        {
            // Admins get every maintenance type; other users get only the types whose ScreenId is
            // in their ScreenAccess rows. Id is cast to text so it fills the string lookup value.
            return DbHelper.Query<BaseLookup>(@"select t.Name as text, t.Id::text as value from RefactorMaintenanceType t
                where exists (select 1 from AppUser u where u.Id = @userId and u.IsAdmin) or exists (select 1 from ScreenAccess a where a.UserId = @userId and a.ScreenId = t.ScreenId)
                order by t.Id", new { userId });
        }

        public IEnumerable<BatchProcessModel> GetCreditLineChangeStatus()
        {
            return DbHelper.Query<BatchProcessModel>("select Id, FileName, FileDate, RecordCount, Status, Message, CreatedBy as UserId from CitFile where FileType = 'CreditLineChange' order by FileDate desc, Id desc");
        }

        public ResponseModel CopyFileFromSFTP(BatchProcessModel batchprocess)
        {
            var settings = ConfigurationManager.AppSettings;
            var path = settings["SftpFolder"] + "/" + batchprocess.FileName;
            byte[] data;
            using (var sftp = new SftpClient(settings["SftpHost"], int.Parse(settings["SftpPort"]), settings["SftpUser"], settings["SftpPassword"]))
            {
                // The connection is opened before the name is checked, so a blank file name still
                // connects and then gets the not-found failure.
                sftp.Connect();
                if (string.IsNullOrWhiteSpace(batchprocess.FileName) || !sftp.Exists(path))
                {
                    return new ResponseModel { Status = (int)Status.Fail, Message = "File " + batchprocess.FileName + " not found on the SFTP server" };
                }
                data = sftp.ReadAllBytes(path);
            }
            // The first line is a header and is skipped. Trim strips the carriage return left by
            // CRLF line endings. Lines with fewer than six fields, such as a trailing blank line,
            // are dropped, and fields past the sixth are ignored. RecordCount and the success
            // message count only the kept lines.
            var lines = Encoding.UTF8.GetString(data).Split('\n').Skip(1).Select(l => l.Trim().Split(',')).Where(f => f.Length >= 6).ToList();
            var id = DbHelper.Transaction((c, t) =>
            {
                var fileId = c.ExecuteScalar<int>("insert into CitFile (FileType, FileName, FileData, RecordCount, CreatedBy) values ('CreditLineChange', @FileName, @data, @Count, @UserId) returning Id",
                    new { batchprocess.FileName, data, lines.Count, batchprocess.UserId }, t);
                // Dapper runs this insert once per element of the sequence. Amount and date are
                // parsed with the invariant culture, so 5000.00 parses with its dot. A value that
                // fails to parse throws out of the callback, and no ResponseModel is returned.
                c.Execute("insert into CitCreditLineChange (CitFileId, RefactorCustomerNo, JALRINEXCustomerNo, CustomerName, NewLineType, NewLineAmount, DateOfUpdate) values (@fileId, @RefactorNo, @CustomerNo, @Name, @LineType, @Amount, @Date)",
                    lines.Select(f => new { fileId, RefactorNo = f[0], CustomerNo = f[1], Name = f[2], LineType = f[3], Amount = decimal.Parse(f[4], CultureInfo.InvariantCulture), Date = DateTime.Parse(f[5], CultureInfo.InvariantCulture) }), t);
                // Order matters here. Matching first copies each customer's current LineType and
                // CreditLimit into the Old columns before Customer is overwritten, and rows left
                // unmatched become exceptions. History is written only where type or amount
                // differs, and every matched customer is then updated. Last, the file becomes
                // Exception if any row failed, else Processed, with a message such as 2
                // exception(s).
                c.Execute(@"update CitCreditLineChange l set CustomerId = c.Id, OldLineType = c.LineType, OldLineAmount = c.CreditLimit, Status = 'Updated' from Customer c where l.CitFileId = @fileId and c.CustomerNo = l.JALRINEXCustomerNo;
                    update CitCreditLineChange set Status = 'Exception', Exception = 'Customer ' || coalesce(JALRINEXCustomerNo, '') || ' not found' where CitFileId = @fileId and CustomerId is null;
                    insert into CustomerLineTypeHistory (CustomerId, LineType, CreditLimit, UserId) select CustomerId, NewLineType, NewLineAmount, @UserId from CitCreditLineChange
                    where CitFileId = @fileId and CustomerId is not null and (OldLineType is distinct from NewLineType or OldLineAmount <> NewLineAmount);
                    update Customer c set CreditLimit = l.NewLineAmount, LineType = l.NewLineType, RefactorCustomerNo = l.RefactorCustomerNo, ModifiedBy = @UserId, ModifiedDate = now() from CitCreditLineChange l where l.CitFileId = @fileId and l.CustomerId = c.Id;
                    update CitFile f set Status = case when x.Errors > 0 then 'Exception' else 'Processed' end, Message = x.Errors || ' exception(s)'
                    from (select count(*) filter (where Status = 'Exception') as Errors from CitCreditLineChange where CitFileId = @fileId) x where f.Id = @fileId", new { fileId, batchprocess.UserId }, t);
                return fileId;
            });
            return new ResponseModel { Id = id, Status = (int)Status.Success, Message = lines.Count + " credit line change(s) copied from " + batchprocess.FileName };
        }

        public IEnumerable<CITCreditLineChangesModel> GetCITCreditLineChanges(CITCreditLineChangesModel model)
        {
            // BatchProcessId 0 means all files, and a null date leaves that bound open. ToDate
            // covers its whole day, so rows before midnight of the following day match. Exception
            // comes back as an empty string, never null.
            return DbHelper.Query<CITCreditLineChangesModel>(@"select Id, CitFileId as BatchProcessId, JALRINEXCustomerNo, RefactorCustomerNo, CustomerName, OldLineType, NewLineType, OldLineAmount, NewLineAmount, DateOfUpdate, Status, coalesce(Exception, '') as Exception
                from CitCreditLineChange where (@BatchProcessId = 0 or CitFileId = @BatchProcessId) and (@FromDate::timestamp is null or DateOfUpdate >= @FromDate) and (@ToDate::timestamp is null or DateOfUpdate < @ToDate::timestamp + interval '1 day')
                order by DateOfUpdate desc, Id desc", new { model.BatchProcessId, model.FromDate, model.ToDate });
        }

        public ReportExportModel ExportCITCreditLineChanges(CITCreditLineChangesModel model)
        {
            // Defaults to Excel when no report type is given, and loads the same rows as
            // GetCITCreditLineChanges.
            return new ReportExportModel
            {
                FileName = "CITCreditLineChanges",
                ReportName = "CITCreditLineChanges.rdlc",
                ReportType = model.reportType ?? ReportParameters.Excel,
                DataSetName = "CITCreditLineChangesDataSet",
                ReportData = GetCITCreditLineChanges(model).ToList()
            };
        }
    }

    /// <summary>
    /// Files exchanged with CIT, by type.
    /// </summary>
    internal static class CitFiles
    {
        /// <summary>
        /// filter is appended as raw SQL right after the FileType condition, so it must begin with
        /// a conjunction such as and, and it takes its values from param.
        /// </summary>
        internal static List<T> List<T>(string fileType, string filter = "", object param = null)
        {
            var parameters = new DynamicParameters(param);
            parameters.Add("FileType", fileType);
            return DbHelper.Query<T>("select Id, FileName, FileDate, RecordCount, TotalAmount, Status from CitFile where FileType = @FileType" + filter + " order by FileDate desc, Id desc", parameters);
        }

        /// <summary>
        /// Returns the newest row (highest Id) of the type that has stored data and passes filter;
        /// filter is appended the same way as in List.
        /// </summary>
        internal static DocumentLiteModel File(string fileType, string filter, object param)
        {
            var parameters = new DynamicParameters(param);
            parameters.Add("FileType", fileType);
            return DbHelper.Single<DocumentLiteModel>("select FileName, FileData from CitFile where FileType = @FileType and FileData is not null" + filter + " order by Id desc limit 1", parameters);
        }
    }
}
