/*
 * Sets a report's QR code or Code 128 barcode image from a parameter tag read out of a report XML
 * document. Both methods find the tag by attribute, pull one named parameter from it, pass that
 * value through ParseUtil.ParseUrl together with the report, and hand the result and the whole tag
 * to an ISydabexBarcode service resolved at call time. A null report or a blank parameter value
 * returns without changing the report.
 */
using System.Threading.Tasks;
using System.Xml.Linq;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Reports;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Core.Shared.Reports.Utils;
using Sydabex.Report.Extensions;

namespace Sydabex.Report.Utils
{
	public class BarcodeUtils
	{
		public static async Task SetQrCodeAsync(IBaseImage report, XDocument xmlDoc, string parametersTag,
			string qrCodeAttribute, string urlParameterName)
		{
			if (report == null)
				return;

			var qrTag = xmlDoc.GetValueByAttribute(parametersTag, qrCodeAttribute);
			var url = ParseUtil.GetValueByParameter(qrTag, urlParameterName);

			//if empty return nothing to be shown
			if (string.IsNullOrWhiteSpace(url))
				return;
			var parsedUrl = ParseUtil.ParseUrl(report, url);
			var sydabexBarcode = DependencyResolver.Resolve<ISydabexBarcode>();
			// The whole tag goes to the barcode service along with the parsed URL, not only the
			// URL.
			report.QrCode = await sydabexBarcode.GetQrLabelAsync(parsedUrl, qrTag);
		}

		public static async Task SetBarCodeAsync(IBaseImage report, XDocument xmlDoc, string parametersTag,
			string barCodeAttribute, string fieldParameterName)
		{
			if (report == null)
				return;

			var barCodeTag = xmlDoc.GetValueByAttribute(parametersTag, barCodeAttribute);
			var field = ParseUtil.GetValueByParameter(barCodeTag, fieldParameterName);

			//if empty return nothing to be shown
			if (string.IsNullOrWhiteSpace(field))
				return;
			var parsedField = ParseUtil.ParseUrl(report, field);

			// The parsed text is stored before the image is generated, so it is already set if the
			// barcode call fails.
			report.BarCodeString = parsedField;

			var sydabexBarcode = DependencyResolver.Resolve<ISydabexBarcode>();
			report.BarCode = await sydabexBarcode.GetBarCode128Async(parsedField, barCodeTag);
		}
	}
}
