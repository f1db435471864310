/*
 * Loads and edits the labels-and-reports data for one service order item. GetLabelReportViewAsync
 * combines three sources into one LabelReportView: the item's fulfilment view, the certificate
 * view of its asset service record, and its schedule list. Along the way it chooses which schedule
 * and segment list to preselect, taking segment lists from GetServiceScheduleSegmentsAsync. Most
 * other methods resolve one service and forward a single field update, report generation or
 * lookup, keyed by item id or asset service record id. Nothing is stored between calls.
 */
using Sydabex.Mobile.DataViews.LabelReports;
using Sydabex.Mobile.Mvvm.DataModels;
using Sydabex.Mobile.Reporting.Service.Reports.Interfaces;
using Sydabex.Services.Services.Assets.Interfaces;
using Sydabex.Core.DependencyInjection;
using Sydabex.Services.Services.Orders.Interfaces;
using Sydabex.Services.Services.Reports.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Services.Services.Schedules.Interfaces;
using System;
using Sydabex.Localization.Properties;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Services.Services.Commons.Interfaces;
using Sydabex.Core.Utils;

namespace Sydabex.Mobile.Mvvm.Models.Measurements
{
    public class LabelsReportsModel : BaseModel
    {
        public async Task<LabelReportView> GetLabelReportViewAsync(int serviceOrderItemId)
        {
            //Services
            var serviceOrderItemService = DependencyResolver.Resolve<IOrderItemService>();
            var assetServiceRecordService = DependencyResolver.Resolve<IAssetServiceRecordService>();
            var assetServiceScheduleService = DependencyResolver.Resolve<IAssetServiceScheduleService>();
            var scheduleService = DependencyResolver.Resolve<IServiceScheduleService>();
            var fulfillmentView = await serviceOrderItemService.GetFulfilmentLabelsReportsViewAsync(serviceOrderItemId);
            // The record id comes from the fulfilment view, so this lookup has to follow the
            // previous one.
            var assetServiceRecord = await assetServiceRecordService.GetAssetServiceRecordCertificateViewAsync(fulfillmentView.AssetServiceRecordId);
            var schedules = await scheduleService.GetScheduleListAsync(serviceOrderItemId);
            var isInternalOrder = await serviceOrderItemService.IsInternalOrderAsync(serviceOrderItemId);
            // A one-time entry is added whenever EnableOneTimeService is on, except for an
            // internal order with no schedules. For example, an internal order with an empty list
            // and the flag on gets no entry. An external order with an empty list and the flag on
            // ends up with only the one-time entry.
            if ((isInternalOrder && schedules.Any() && fulfillmentView.EnableOneTimeService) || (!isInternalOrder && fulfillmentView.EnableOneTimeService))
            {
                // Value 0 marks the one-time choice, the same value
                // GetServiceScheduleSegmentsAsync uses for its fallback entry. It is preselected
                // when the record has no schedule.
                schedules.Add(new Sydabex.Core.Lib.Models.CoreListItem<string, int>()
                {
                    Value = 0,
                    Text = Resources.Common_OneTimeService,
                    Selected = assetServiceRecord.ServiceScheduleId == null
                });
            }

            // Starts from the record's forward segment. Only when that is missing and the record
            // has a schedule is the asset's initial segment for that schedule looked up; otherwise
            // it stays null.
            var assetScheduleInitialSegmentId = assetServiceRecord.ForwardSegmentId;
            if (assetServiceRecord.ServiceScheduleId != null && assetScheduleInitialSegmentId == null)
            {
                assetScheduleInitialSegmentId = await assetServiceScheduleService.GetAssetInitialScheduleSegmentIdByScheduleAsync(assetServiceRecord.AssetId, assetServiceRecord.ServiceScheduleId.Value);
            }
            var serviceScheduleSegmentList = new List<Mvvm.DataModels.SelectListItem<string, int>>();
            int? serviceScheduleId = null;
            // Preselection order: first the record's own schedule; otherwise, if any schedules
            // exist, 0 when one-time service is on, else the first schedule. With no schedules,
            // serviceScheduleId stays null and the segment list stays empty.
            if (assetServiceRecord.ServiceScheduleId != null)
            {
                serviceScheduleSegmentList = await GetServiceScheduleSegmentsAsync(assetServiceRecord.ServiceScheduleId.Value);
                serviceScheduleId = assetServiceRecord.ServiceScheduleId.Value;
            }
            else if (schedules != null && schedules.Any())
            {
                if (fulfillmentView.EnableOneTimeService)
                {
                    // Reaching here means schedules is non-empty and the flag is on, so the value
                    // 0 entry was appended above and this selection matches a list item.
                    serviceScheduleId = 0;
                    serviceScheduleSegmentList = await GetServiceScheduleSegmentsAsync(0);
                }
                else
                {
                    // The flag is off here, so no 0 entry was appended, and FirstOrDefault on the
                    // non-empty list returns the first real schedule's value.
                    serviceScheduleId = schedules.Select(item => item.Value).FirstOrDefault();
                    serviceScheduleSegmentList = await GetServiceScheduleSegmentsAsync(serviceScheduleId.Value);
                }
            }

            #region Labels Reports
            var fcView = new LabelReportView()
            {
                SelectedAssetDetailTemplateId = fulfillmentView.CertificateProviderReportDefinitionId,
                SelectedAssetSummaryTemplateId = fulfillmentView.LabelProviderReportDefinitionId,
                ServiceOrderItemId = serviceOrderItemId,
                ServiceOrderGuid = fulfillmentView.ServiceOrderGuid,
                AssetServiceRecordId = fulfillmentView.AssetServiceRecordId,
                AsrSchedules = schedules?.Select(item => new Mvvm.DataModels.SelectListItem<string, int>
                {
                    Text = item.Text,
                    Value = item.Value,
                }).ToList(),
                ServiceScheduleSegmentList = serviceScheduleSegmentList,
                ServiceScheduleSegmentId = assetServiceRecord.ServiceScheduleSegmentId,
                ServiceScheduleId = serviceScheduleId,
                ServiceDate = fulfillmentView.CompletedOn,
                NextServiceDate = fulfillmentView.NextServiceDate,
                NextServiceLevel = assetServiceRecord.NextServiceLevel,
                SerialNumberChange = assetServiceRecord.SerialNumberChange,
                AssetTagChange = assetServiceRecord.AssetTagChange,
                AssetSerialNumber = assetServiceRecord.AssetSerialNumber,
                AssetUserChange = assetServiceRecord.AssetUserChange,
                DocumentNumber = fulfillmentView.DocumentNumber,
                DocumentSection = fulfillmentView.DocumentSection,
                IsProviderSchedule = fulfillmentView.ClientVendorId == assetServiceRecord.ScheduleVendorId,
                EnableOneTimeService = fulfillmentView.EnableOneTimeService,
                ServiceOrderId = fulfillmentView.ServiceOrderId,
                AssetId = assetServiceRecord.AssetId,
                ForwardSegmentId = assetServiceRecord.ForwardSegmentId ?? assetScheduleInitialSegmentId,
                IsSubcontractorItems = fulfillmentView.IsSubcontractorItems,
                ReceivedDate = fulfillmentView.ReceivedDate,
                CertificateNumber = assetServiceRecord.CertificateNumber,
                DueDate = fulfillmentView.DueDate,
                DocumentNumberValues = fulfillmentView.DocumentNumberValues.SplitByPipeOrComma(),
                IsSponsored = fulfillmentView.IsSponsored
            };
            #endregion

            return fcView;
        }

        /// <summary>
        /// Maps each segment to a select item, with Value set to SegmentId and Text to SegmentName.
        /// The result is never empty: a schedule with no segments yields a single one-time entry
        /// with value 0.
        /// </summary>
        public async Task<List<Mvvm.DataModels.SelectListItem<string, int>>> GetServiceScheduleSegmentsAsync(int serviceScheduleId)
        {

            var serviceScheduleService = DependencyResolver.Resolve<IServiceScheduleService>();
            var serviceList = (await serviceScheduleService.GetScheduleSegmentShortInfoListAsync(serviceScheduleId)).Select(item => new Mvvm.DataModels.SelectListItem<string, int>
            {
                Value = item.SegmentId,
                Text = item.SegmentName
            }).ToList();

            var serviceScheduleSegmentList = new List<Mvvm.DataModels.SelectListItem<string, int>>();

            if (serviceList.Any())
            {
                serviceScheduleSegmentList.AddRange(serviceList);
            }
            else
            {
                serviceScheduleSegmentList.Add(new Mvvm.DataModels.SelectListItem<string, int>()
                {
                    Value = 0,
                    Text = Resources.Common_OneTimeService
                });
            }
            return serviceScheduleSegmentList;
        }

        /// <summary>
        /// Updates only the document number; UpdateDocumentInfoAsync below sets the number and
        /// section together.
        /// </summary>
        public async Task UpdateDocumentNumberAsync(int serviceOrderItemId, string documentNumber)
        {
            var serviceOrderItemService = DependencyResolver.Resolve<IOrderItemService>();
            await serviceOrderItemService.UpdateDocumentNumberAsync(serviceOrderItemId, documentNumber);
        }

        /// <summary>
        /// A null result from the asset service is turned into a BusinessException with a localized
        /// message. Any other result is wrapped in an UpdateAsrSegmentResultView.
        /// </summary>
        public async Task<UpdateAsrSegmentResultView> UpdateServiceScheduleSegmentAsync(int assetServiceRecordId, int serviceScheduleSegmentId)
        {
            //Services
            var assetService = DependencyResolver.Resolve<IAssetService>();
            var result = await assetService.UpdateAsrSegmentAsync(assetServiceRecordId, serviceScheduleSegmentId);

            if (result == null)
            {
                throw new Sydabex.Core.Exceptions.BusinessException(Resources.Exception_AsrScheduleSegment);
            }
            return UpdateAsrSegmentResultView.CreateResult(result);
        }

        public async Task UpdateNextServiceDateAsync(int serviceOrderItemId, DateTime? nextServiceDate)
        {
            //Services
            var orderItemService = DependencyResolver.Resolve<IOrderItemService>();

            await orderItemService.UpdateNextServiceDateAsync(serviceOrderItemId, nextServiceDate);
        }

        /// <summary>
        /// Unlike the received-date and next-service-date updates, this returns the service's
        /// AssetNextServiceView. UpdateDueDateAsync does the same.
        /// </summary>
        public async Task<Sydabex.Data.Views.AssetServiceRecords.AssetNextServiceView> UpdateItemCompletedOnAsync(int serviceOrderItemId, DateTime? completedOn)
        {
            //Services
            var orderItemService = DependencyResolver.Resolve<IOrderItemService>();

            return await orderItemService.UpdateCompletedOnAsync(serviceOrderItemId, completedOn);
        }

        public async Task UpdateReceivedDateAsync(int serviceOrderItemId, DateTime? receivedDate)
        {
            //Services
            var orderItemService = DependencyResolver.Resolve<IOrderItemService>();

            await orderItemService.UpdateReceivedDateAsync(serviceOrderItemId, receivedDate);
        }

        public async Task<Sydabex.Data.Views.AssetServiceRecords.AssetNextServiceView> UpdateDueDateAsync(int serviceOrderItemId, DateTime? dueDate)
        {
            //Services
            var orderItemService = DependencyResolver.Resolve<IOrderItemService>();

            return await orderItemService.UpdateDueDateAsync(serviceOrderItemId, dueDate);
        }


        /// <summary>
        /// This and the next three updates forward one string to the record service by record id,
        /// doing no checks here, so null or empty values pass through.
        /// </summary>
        public async Task UpdateSerialNumberChangeAsync(int assetServiceRecordId, string serialNumberChange)
        {
            //Services
            var assetServiceRecordService = DependencyResolver.Resolve<IAssetServiceRecordService>();


            await assetServiceRecordService.UpdateSerialNumberChangeAsync(assetServiceRecordId, serialNumberChange);
        }

        public async Task UpdateCertificateNumberAsync(int assetServiceRecordId, string certificateNumber)
        {
            //Services
            var assetServiceRecordService = DependencyResolver.Resolve<IAssetServiceRecordService>();

            await assetServiceRecordService.UpdateCertificateNumberAsync(assetServiceRecordId, certificateNumber);
        }

        public async Task UpdateAssetTagChangeAsync(int assetServiceRecordId, string assetTagChange)
        {
            //Services
            var assetServiceRecordService = DependencyResolver.Resolve<IAssetServiceRecordService>();


            await assetServiceRecordService.UpdateAssetTagChangeAsync(assetServiceRecordId, assetTagChange);
        }

        public async Task UpdateAssetUserChangeAsync(int assetServiceRecordId, string assetUserChange)
        {
            //Services
            var assetServiceRecordService = DependencyResolver.Resolve<IAssetServiceRecordService>();


            await assetServiceRecordService.UpdateAssetUserChangeAsync(assetServiceRecordId, assetUserChange);
        }

        public async Task UpdateDocumentInfoAsync(int serviceOrderItemId, string documentNumber, string documentSection)
        {
            var serviceOrderItemService = DependencyResolver.Resolve<IOrderItemService>();
            await serviceOrderItemService.UpdateDocumentInfoAsync(serviceOrderItemId, documentNumber, documentSection);
        }

        public async Task GenerateItemAssetSummaryReportAsync(int serviceOrderItemId, int reportDefinitionId, int? startRow, int? startColumn)
        {
            var assetSummaryFacade = DependencyResolver.Resolve<IAssetSummaryFacade>();
            // The facade takes startColumn before startRow, the reverse of this method's parameter
            // order, so keep the argument order when editing.
            await assetSummaryFacade.GenerateReportByItemAsync(reportDefinitionId, startColumn, startRow, serviceOrderItemId);
        }

        /// <summary>
        /// Returns the definition's page-setup start row and column as a nullable tuple, values
        /// that GenerateItemAssetSummaryReportAsync accepts.
        /// </summary>
        public async Task<(int? StartRow, int? StartColumn)> GetReportDefinitionAsync(int reportDefinitionId)
        {
            //Services
            var reportDefinitionService = DependencyResolver.Resolve<IReportDefinitionService>();

            return await reportDefinitionService.GetReportDefinitionPageSetupAsync(reportDefinitionId);
        }

        public async Task<List<Sydabex.Data.Views.Reports.ServiceOrderItemReportsView>> GetAvailableReportDefinitionAsync(int serviceOrderItemId)
        {
            //Services
            var serviceOrderItemService = DependencyResolver.Resolve<IOrderItemService>();
            var reportDefinitionService = DependencyResolver.Resolve<IReportDefinitionService>();

            var serviceLevelId = await serviceOrderItemService.GetServiceLevelIdByItemAsync(serviceOrderItemId);

            // Gathers the report types of the certificate-provider and label-provider groups into
            // one array, so a single query covers both.
            var fcTypesProducts = ReportTypeGroup.ItemAssetCertificateProvider.GetRelatedReportTypes();
            var fcTypesAssets = ReportTypeGroup.ItemAssetLabelProvider.GetRelatedReportTypes();
            var fcTypes = fcTypesProducts.Concat(fcTypesAssets).ToArray();
            // An item with no service level gets an empty list without querying report
            // definitions.
            var fcView = serviceLevelId != null ? await reportDefinitionService.GetServiceOrderItemReportsViewsAsync(serviceLevelId.Value, fcTypes) : new List<Sydabex.Data.Views.Reports.ServiceOrderItemReportsView>();

            return fcView;
        }

        public List<Sydabex.Data.Views.Reports.OrderItemReportNameView> GetReports(int serviceOrderItemId)
        {
            var fileService = DependencyResolver.Resolve<IFileService>();
            // Builds the folder from the fixed key "ServiceOrderItem" and the item id. The method
            // runs synchronously and returns only the file names found there.
            var folderPath = FilePathUtils.GetReportFolderPath("ServiceOrderItem", serviceOrderItemId);
            return fileService.FileNamesList(folderPath).ToList();
        }
    }
}
