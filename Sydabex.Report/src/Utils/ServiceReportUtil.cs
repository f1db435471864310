/*
 * Turns report-template configuration into values the report pipeline can use. String settings
 * from the template XML become CLR types, command types and flags, and configured dataset and
 * variant lists are read from "Variable" attributes. Barcodes and QR codes are built from template
 * parameters through an ISydabexBarcode. Measurement points are grouped into performance chart
 * images. The methods share no state, and none depends on another being called first.
 */
using Sydabex.Report.Chart;
using Sydabex.Report.Chart.Base;
using Sydabex.Report.Chart.ChartService;
using Sydabex.Report.Chart.GeneratorService;
using Sydabex.Report.Chart.Models;
using Sydabex.Report.Core.Enums;
using Sydabex.Report.Datasets;
using Sydabex.Report.Extensions;
using Sydabex.Core.Reports;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Core.Shared.Reports.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;

namespace Sydabex.Report.Utils
{
	public static class ServiceReportUtil
	{
		/// <summary>
		/// Matching is case-sensitive, so "float" throws. The nullable flag has no effect for
		/// "String" because string is already a reference type.
		/// </summary>
		public static Type ParseReportDataType(string reportDataType, bool nullable)
		{
			if (string.IsNullOrWhiteSpace(reportDataType))
			{
				throw new ArgumentNullException(nameof(reportDataType));
			}
			switch (reportDataType)
			{
				case "Float":
					return (nullable ? typeof(float?) : typeof(float));
				case "Integer":
					return (nullable ? typeof(int?) : typeof(int));
				case "Boolean":
					return (nullable ? typeof(bool?) : typeof(bool));
				case "DateTime":
					return (nullable ? typeof(DateTime?) : typeof(DateTime));
				case "String":
					return typeof(string);
				default:
					// Unknown names are rejected rather than mapped to a default, so a misspelled
					// type in a template fails at parse time.
					throw new InvalidEnumArgumentException(reportDataType);
			}
		}

		public static CommandType ParseCommandType(string commandTypeStr)
		{
			if (string.IsNullOrWhiteSpace(commandTypeStr))
			{
				throw new ArgumentNullException(nameof(commandTypeStr));
			}
			switch (commandTypeStr)
			{
				case "Text":
					return CommandType.Text;
				case "StoredProcedure":
					return CommandType.StoredProcedure;
				case "TableDirect":
					return CommandType.TableDirect;
				default:
					throw new InvalidEnumArgumentException(commandTypeStr);
			}
		}

		public static bool ParseHidden(string hidden)
		{
			if (string.IsNullOrWhiteSpace(hidden))
			{
				return false;
			}
			// Only a case-insensitive "true" counts, so "1" or "yes" yield false.
			return string.Equals(hidden, "true", StringComparison.InvariantCultureIgnoreCase);
		}

		public static bool ParseNullable(string nullable)
		{
			if (string.IsNullOrWhiteSpace(nullable))
			{
				return false;
			}
			return string.Equals(nullable, "true", StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Builds one performance chart image per group of points that share a nominal, parameter
		/// and service-order item. Groups with no Primary point are skipped. Example: points
		/// (10,A,primary), (10,A,secondary) and (5,B,secondary) give one report, for nominal 10.
		/// </summary>
		public static async Task<List<MeasurementChartReport>> GetChartReportModelsAsync(ICollection<MeasurementChartModel> chartModels)
		{
			List<MeasurementChartReport> chartImages = new List<MeasurementChartReport>();
			if (chartModels == null || !chartModels.Any())
			{
				return chartImages;
			}
			ChartService chartService = new ChartService();
			GeneratorService gs = new GeneratorService();
			// Sorting before grouping makes the groups come out in ascending nominal order,
			// because grouping keeps the order in which each key first appears.
			var groupedModels = from item in chartModels
								orderby item.Nominal
								group item by new {
									item.Nominal,
									item.ParameterId,
									item.ServiceOrderItemId
								};
			foreach (var models2 in groupedModels)
			{
				if (models2.All((MeasurementChartModel item) => item.PointType != PointType.Primary))
				{
					continue;
				}
				PerformanceChartSetting chartSettings = new PerformanceChartSetting
				{
					ChartWidth = 400,
					ChartHeight = 400
				};
				if (models2.Any())
				{
					// Axis titles come from the first point in the group, which need not be the
					// primary point.
					MeasurementChartModel chartModel = models2.First();
					chartSettings.TitleAxisX = chartModel.TitleX;
					chartSettings.TitleAxisY = chartModel.TitleY;
					chartSettings.DisplayLegend = false;
				}
				var models = models2.ToList();
				// The chart is drawn from every point in the group, while the report metadata
				// below comes only from the first primary point.
				var instrumentChart = chartService.GetInstrumentPerformanceChart(models, chartSettings);
				var chartImg = await gs.GenerateImageAsync(instrumentChart, ImageFormat.Bmp);
				MeasurementChartModel primaryModel = models2.FirstOrDefault((MeasurementChartModel item) => item.PointType == PointType.Primary);
				if (primaryModel != null)
				{
					chartImages.Add(new MeasurementChartReport
					{
						ChartImage = chartImg,
						ChartType = ChartType.Performance,
						Nominal = primaryModel.Nominal,
						MeasurementSetId = primaryModel.MeasurementSetId,
						UnitOfMeasure = primaryModel.UnitOfMeasure,
						AbbreviatedUOM = primaryModel.AbbreviatedUOM,
						ServiceOrderItemId = primaryModel.ServiceOrderItemId,
						Title = primaryModel.Title
					});
				}
			}
			return chartImages;
		}

		/// <summary>
		/// Example: "A;;B;" gives [A, B]. Entries are not trimmed, so "A; B" gives "A" and " B".
		/// </summary>
		public static List<string> GetConfiguredDatasets(XmlDocument xmlDoc)
		{
			string datasetValue = xmlDoc.GetValueByAttribute("Variable", "Datasets");
			if (!string.IsNullOrWhiteSpace(datasetValue))
			{
				return datasetValue.Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			}
			return new List<string>();
		}

		public static List<string> GetConfiguredDatasets(IEnumerable<XmlDocument> xmlDocs)
		{
			List<string> configDatasets = new List<string>();
			foreach (XmlDocument xmlDoc in xmlDocs)
			{
				configDatasets.AddRange(GetConfiguredDatasets(xmlDoc));
			}
			// Distinct is case-sensitive and keeps first-occurrence order, so a dataset named in
			// several templates appears once.
			return configDatasets.Distinct().ToList();
		}

		public static string GetConfiguredConditions(XmlDocument xmlDoc)
		{
			string value = xmlDoc.GetValueByAttribute("Variable", "Variant");
			if (!string.IsNullOrWhiteSpace(value))
			{
				return value;
			}
			// Whitespace-only values are normalised to an empty string, so callers need only an
			// emptiness check.
			return string.Empty;
		}

		/// <summary>
		/// A null report returns before the XML is read. If no URL parameter is found, the existing
		/// QrCode is left unchanged.
		/// </summary>
		public static async Task SetQrCode(IBaseImage report, XmlDocument xmlDoc, string parametersTag, string qrCodeAttribute, string urlParameterName, ISydabexBarcode sydabexBarcode)
		{
			if (report == null)
			{
				return;
			}
			string qrCode = xmlDoc.GetValueByAttribute(parametersTag, qrCodeAttribute);
			string url = ParseUtil.GetValueByParameter(qrCode, urlParameterName);
			if (!string.IsNullOrWhiteSpace(url))
			{
				// ParseUtil.ParseUrl resolves the URL against the report. The whole attribute
				// value is also passed to the barcode service along with it.
				string urlOld = ParseUtil.ParseUrl(report, url);
				IBaseImage baseImage = report;
				byte[] qrLabelAsync = await sydabexBarcode.GetQrLabelAsync(urlOld, qrCode);
				baseImage.QrCode = qrLabelAsync;
			}
		}

		/// <summary>
		/// The two "ToUpdate" parameters are overwritten on entry, so their incoming values are
		/// never used. Results reach the caller only through the returned tuple, which is (null,
		/// null) when there is no report or no field parameter.
		/// </summary>
		public static async Task<(string, byte[])> GetBarCode(IBaseImage report, XmlDocument xmlDoc, string parametersTag, string barCodeAttribute, string fieldParameterName, string barcodeStringToUpdate, byte[] barcodeToUpdate, ISydabexBarcode sydabexBarcode)
		{
			barcodeStringToUpdate = null;
			barcodeToUpdate = null;
			if (report == null)
			{
				return (null, null);
			}
			string sourceAttribute = xmlDoc.GetValueByAttribute(parametersTag, barCodeAttribute);
			string fieldParameter = ParseUtil.GetValueByParameter(sourceAttribute, fieldParameterName);
			if (string.IsNullOrWhiteSpace(fieldParameter))
			{
				return (null, null);
			}
			barcodeStringToUpdate = ParseUtil.ParseUrl(report, fieldParameter);
			barcodeToUpdate = await sydabexBarcode.GetBarCode128Async(barcodeStringToUpdate, sourceAttribute);
			return (barcodeStringToUpdate, barcodeToUpdate);
		}

		/// <summary>
		/// Wraps the single report in a one-element collection.
		/// </summary>
		public static ICollection<ServiceOrderReport> GetServiceOrderData(ServiceOrderReport serviceOrderReport, IEnumerable<KeyValuePair<string, string>> customOrderFields)
		{
			Collection<ServiceOrderReport> serviceOrders = new Collection<ServiceOrderReport> { serviceOrderReport };
			return serviceOrders;
		}

		/// <summary>
		/// An extension-method form of GetValueByAttribute, so a variable can be read directly from
		/// an XmlDocument.
		/// </summary>
		public static string GetVariableValue(this XmlDocument xmlDoc, string tagName, string attributeName)
		{
			return xmlDoc.GetValueByAttribute(tagName, attributeName);
		}
	}
}
