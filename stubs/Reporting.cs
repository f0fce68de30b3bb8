// Stand-in for Microsoft.Reporting.WebForms (the report renderer, not served by the package registry):
// Render writes the parameters and every row of every data source as text; it reads no .rdlc file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Microsoft.Reporting.WebForms
{
    public class Warning
    {
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public class LocalReport
    {
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();

        public LocalReport()
        {
            DataSources = new List<ReportDataSource>();
        }

        public string ReportPath { get; set; }
        public List<ReportDataSource> DataSources { get; private set; }

        public void SetParameters(ReportParameter parameter)
        {
            // Each call appends, so a parameter set twice prints twice; the real LocalReport keeps
            // one value per parameter name.
            parameters.Add(parameter);
        }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string extension, out string[] streams, out Warning[] warnings)
        {
            var text = new StringBuilder();
            foreach (var parameter in parameters)
            {
                text.AppendLine(parameter.Name + ": " + parameter.Value);
            }
            foreach (var source in DataSources)
            {
                text.AppendLine("[" + source.Name + "]");
                var table = source.Value as DataTable;
                var rows = table != null ? table.Rows.Cast<DataRow>().Select(r => r.ItemArray) : ((IEnumerable)source.Value).Cast<object>()
                    .Select(r => r.GetType().GetProperties().Select(p => p.GetValue(r)).ToArray());
                foreach (var row in rows)
                {
                    text.AppendLine(string.Join("\t", row));
                }
            }
            var name = (format ?? "PDF").ToUpperInvariant();
            extension = name == "EXCEL" || name == "EXCELOPENXML" ? "xls" : name == "WORD" || name == "WORDOPENXML" ? "doc" : "pdf";
            // The stub always gives text/plain, whereas the real renderer returns the MIME type of
            // the chosen format, such as application/pdf for PDF.
            mimeType = "text/plain";
            encoding = "utf-8";
            streams = new string[0];
            warnings = new Warning[0];
            return Encoding.UTF8.GetBytes(text.ToString());
        }
    }
}
