/*
 * Renders a Report Viewer LocalReport and returns it as a downloadable file. GetReportResult
 * locates the report definition and lets AddReportData and AddReportParameters load the data
 * sources and parameters, which must be in place before Render. It then renders in the format the
 * model names and sends the bytes as an application/octet-stream attachment.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Web;
using JALRINEX.Common;
using JALRINEX.Models;
using Microsoft.Reporting.WebForms;
using System;
using System.Configuration;

namespace JALRINEX
{
    public static class ReportGeneratorWeb
    {
        public static HttpResponseMessage GetReportResult(ReportExportModel reportModel, string deviceInfo = null)
        {
            string mimeType, encoding, extension;
            Warning[] warnings;
            string[] streamids;
            LocalReport localReport = new LocalReport();

            // The path is the parent of the web root plus the ReportPath setting plus ReportName,
            // joined as plain strings, so the setting must supply its own separators. For example,
            // root C:\site\api, setting \Reports\ and name Aging.rdlc give
            // C:\site\Reports\Aging.rdlc. HttpContext.Current must exist, so this works only
            // within a request.
            var reportPath = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/")).Parent.FullName +
                ConfigurationManager.AppSettings["ReportPath"] +
                reportModel.ReportName;
            localReport.ReportPath = reportPath;
            localReport.DataSources.Clear();
            AddReportData(reportModel, localReport);
            AddReportParameters(reportModel, localReport);
            // A deviceInfo argument overrides the model's own; the warnings and stream ids from
            // Render are not used.
            var renderedBytes = localReport.Render(
                reportModel.ReportType,
                deviceInfo ?? reportModel.DeviceInfo,
                out mimeType,
                out encoding,
                out extension,
                out streamids,
                out warnings);
            var httpResult = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new ByteArrayContent(renderedBytes)
            };
            httpResult.Content.Headers.ContentDisposition =
                new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment")
                {
                    FileName = reportModel.FileName + "(" + DateTime.Now.ToShortDateString() + ")." + extension
                };

            httpResult.Content.Headers.ContentType =
                new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");


            return httpResult;
        }

        public static void AddReportData(ReportExportModel reportModel, LocalReport rpt)
        {
            // The single data set is added only when it has both a name and data; collection
            // entries that lack either are skipped without error.
            if (!String.IsNullOrEmpty(reportModel.DataSetName) && reportModel.ReportData != null)
            {
                rpt.DataSources.Add(new ReportDataSource(reportModel.DataSetName, reportModel.ReportData));
            }
            if (reportModel.ReportDataCollection != null && reportModel.ReportDataCollection.Count > 0)
            {
                for (int i = 0; i < reportModel.ReportDataCollection.Count; i++)
                {
                    if (!String.IsNullOrEmpty(reportModel.ReportDataCollection[i].DataSetName) && reportModel.ReportDataCollection[i].ReportData != null)
                    {
                        var rds = new ReportDataSource(reportModel.ReportDataCollection[i].DataSetName,
                            reportModel.ReportDataCollection[i].ReportData);
                        rpt.DataSources.Add(rds);
                    }
                }
            }
        }

        public static void AddReportParameters(ReportExportModel reportModel, LocalReport rpt)
        {
            if (reportModel.ReportParametersCollection != null && reportModel.ReportParametersCollection.Count > 0)
            {
                for (int i = 0; i < reportModel.ReportParametersCollection.Count; i++)
                {
                    // A parameter with an empty name or value is never set, so the report keeps
                    // whatever default it defines for it.
                    if (!String.IsNullOrEmpty(reportModel.ReportParametersCollection[i].ParamaterName) && !String.IsNullOrEmpty(reportModel.ReportParametersCollection[i].Value))
                    {
                        var reportParam = new ReportParameter(reportModel.ReportParametersCollection[i].ParamaterName,
                            reportModel.ReportParametersCollection[i].Value);
                        rpt.SetParameters(reportParam);
                    }
                }
            }
        }
    }
}
