/*
 * Builds the export file name and the document name for a generated report. A blank template falls
 * back to the default name. Otherwise the template's tokens are replaced from the item's JSON,
 * which first gets the report name added under CertificateName. Both names then get the export
 * format's extension and are passed through MakeApplicableForFileName.
 */
using Newtonsoft.Json.Linq;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Reports.Extensions;
using Sydabex.Core.Shared.Utils.StringPattern.StringReplacer;
using Sydabex.Data.Views.Reports;

namespace Sydabex.Mobile.Reporting.Service.Utils
{
    public class ReportFileUtil
    {
        internal static (string fileName, string documentName) ComposeFileName(string fileNameTemplate, GenerateReportView reportDefinition,
                                                                               string defaultDocumentName, JObject itemObject)
        {
            string documentName;

            if (string.IsNullOrWhiteSpace(fileNameTemplate))
            {
                documentName = defaultDocumentName;
            }
            else
            {
                // This changes the caller's JObject. Newtonsoft's Add throws if a CertificateName
                // property already exists, so the same object cannot go through this branch twice.
                itemObject.Add("CertificateName", reportDefinition.ReportName);

                documentName = new ReportNameTokenReplacer(itemObject, fileNameTemplate, defaultDocumentName).Replace();
            }

            // The file name and the document name hold the same text from here on; both are
            // adjusted with MakeApplicableForFileName before they are returned.
            var fileName = documentName + reportDefinition.ExportFormat.ToExtension();

            documentName += reportDefinition.ExportFormat.ToExtension();
            var applicableFileName = fileName.MakeApplicableForFileName();
            documentName = documentName.MakeApplicableForFileName();

            return (applicableFileName, documentName);
        }
    }
}
