/*
 * Shows and edits the label fields of one service order item, and lists its report definitions
 * next to the report files already generated in the item's report folder. Each update command
 * sends one LabelReport field to LabelsReportsModel, keyed either by the item or by its asset
 * service record. A report is generated directly, except on a sheet of several labels, where
 * generation waits until the label settings popup sends back a start cell through MessagingCenter.
 * Each generation or removal ends by rereading the folder into Reports. InitializeAsync has to run
 * before any command, because it sets Model, LabelReport and Reports; Cleanup clears them again,
 * and Subscribe and UnSubscribe add and remove the two message handlers.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Utils;
using Sydabex.Data.Views.Reports;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.DataViews.LabelReports;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels;
using Sydabex.Mobile.Mvvm.DataModels.LabelReports;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.PartialViews;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.Reports;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Mobile.Reporting.Service.Reports.Interfaces;
using Sydabex.Mobile.Reporting.Service.Services.Interface;
using Sydabex.Services.Services.Commons.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Resource = Sydabex.Localization.Properties.Resources;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    /// <summary>
    /// The Labels and Reports page for a single order item; ServiceOrderItemId and
    /// OrderItemInfoViewModel belong to the measurement base class.
    /// </summary>
    public sealed class LabelsReportsViewModel : BaseMeasurementsViewModel
    {
        private LabelReportView _labelReport;
        private OrderItemReportsDataModel _reports;
        private SydabexCommand _updateDocumentNumberCommand;
        private SydabexCommand _updateReceivedDateCommand;
        private SydabexCommand _updateSerialNumberChangeCommand;
        private SydabexCommand _updateCertificateNumberCommand;
        private SydabexCommand _updateAssetTagChangeCommand;
        private SydabexCommand _updateAssetUserChangeCommand;
        private Command<SelectListItem<string, int>> _updateServiceScheduleSegmentCommand;
        private SydabexCommand _changeNextServiceCommand;
        private Command<ReportDefinitionDataModel> _generateOrderReportCommand;
        private Command<OrderItemReportNameView> _regenerateOrderReportCommand;
        private Command<OrderItemReportNameView> _reportFileSelectedCommand;
        private Command<OrderItemReportNameView> _removeOrderReportCommand;

        /// <summary>
        /// Created in InitializeAsync and set to null in Cleanup; every command reaches the data
        /// through it.
        /// </summary>
        private LabelsReportsModel Model { get; set; }

        public LabelReportView LabelReport
        {
            get => _labelReport;
            set
            {
                // There is no equality check, so every assignment notifies the page.
                _labelReport = value;
                RaisePropertyChanged(nameof(LabelReport));
            }
        }

        /// <summary>
        /// The item's report definitions and the reports already generated into its folder.
        /// </summary>
        public OrderItemReportsDataModel Reports
        {
            get => _reports;
            set
            {
                _reports = value;
                RaisePropertyChanged(nameof(Reports));
            }
        }

        /// <summary>
        /// Each update command reads its value from LabelReport when it runs, so it saves whatever
        /// the binding last wrote into that field.
        /// </summary>
        public SydabexCommand UpdateDocumentNumberCommand => _updateDocumentNumberCommand ?? (_updateDocumentNumberCommand = new SydabexCommand(async () =>
            await ExecuteAsync(() => Model.UpdateDocumentNumberAsync(ServiceOrderItemId, LabelReport.DocumentNumber))));

        public SydabexCommand UpdateReceivedDateCommand => _updateReceivedDateCommand ?? (_updateReceivedDateCommand = new SydabexCommand(async () =>
            await ExecuteAsync(() => Model.UpdateReceivedDateAsync(ServiceOrderItemId, LabelReport.ReceivedDate))));

        /// <summary>
        /// Serial number, certificate, asset tag and asset user are keyed by the asset service
        /// record, not by the order item.
        /// </summary>
        public SydabexCommand UpdateSerialNumberChangeCommand => _updateSerialNumberChangeCommand ?? (_updateSerialNumberChangeCommand = new SydabexCommand(async () =>
            await ExecuteAsync(() => Model.UpdateSerialNumberChangeAsync(LabelReport.AssetServiceRecordId, LabelReport.SerialNumberChange))));

        public SydabexCommand UpdateCertificateNumberCommand => _updateCertificateNumberCommand ?? (_updateCertificateNumberCommand = new SydabexCommand(async () =>
            await ExecuteAsync(() => Model.UpdateCertificateNumberAsync(LabelReport.AssetServiceRecordId, LabelReport.CertificateNumber))));

        public SydabexCommand UpdateAssetTagChangeCommand => _updateAssetTagChangeCommand ?? (_updateAssetTagChangeCommand = new SydabexCommand(async () =>
            await ExecuteAsync(() => Model.UpdateAssetTagChangeAsync(LabelReport.AssetServiceRecordId, LabelReport.AssetTagChange))));

        public SydabexCommand UpdateAssetUserChangeCommand => _updateAssetUserChangeCommand ?? (_updateAssetUserChangeCommand = new SydabexCommand(async () =>
            await ExecuteAsync(() => Model.UpdateAssetUserChangeAsync(LabelReport.AssetServiceRecordId, LabelReport.AssetUserChange))));

        /// <summary>
        /// Saves the chosen ASR segment (0 is the one-time service) and shows the next service it
        /// gives.
        /// </summary>
        public Command<SelectListItem<string, int>> UpdateServiceScheduleSegmentCommand => _updateServiceScheduleSegmentCommand ?? (_updateServiceScheduleSegmentCommand = new Command<SelectListItem<string, int>>(async (segment) =>
            await ExecuteAsync(async () =>
            {
                // segment.Value is the id of the chosen segment.
                var result = await Model.UpdateServiceScheduleSegmentAsync(LabelReport.AssetServiceRecordId, segment.Value);
                // The returned segment, forward segment and due date are written back so that a
                // later ChangeNextServiceCommand opens with current values.
                LabelReport.ServiceScheduleSegmentId = result.ServiceScheduleSegmentId;
                LabelReport.ForwardSegmentId = result.ForwardSegmentId;
                LabelReport.DueDate = result.DueDate;
                ShowNextService(result.NextServiceDate, result.NextServiceLevel);
            })));

        public SydabexCommand ChangeNextServiceCommand => _changeNextServiceCommand ?? (_changeNextServiceCommand = new SydabexCommand(async () =>
            await ExecuteAsync(async () =>
            {
                // The popup gets the current next-service values; its result comes back through
                // the NextServiceUpdated message handled in Subscribe.
                var navigationModel = new ChangeNextServicePopupViewNavigationModel
                {
                    AssetServiceRecordId = LabelReport.AssetServiceRecordId,
                    ServiceScheduleId = LabelReport.ServiceScheduleId,
                    NextServiceDate = LabelReport.NextServiceDate,
                    ForwardSegmentId = LabelReport.ForwardSegmentId,
                    ServiceOrderItemId = ServiceOrderItemId
                };
                await NavigationService.PushPopupAsync<ChangeNextServicePopupViewModel>(navigationModel);
            })));

        /// <summary>
        /// Generates the item's certificate or labels; a sheet of several labels asks for the start
        /// cell first and is generated when the label settings popup answers.
        /// </summary>
        public Command<ReportDefinitionDataModel> GenerateOrderReportCommand => _generateOrderReportCommand ?? (_generateOrderReportCommand = new Command<ReportDefinitionDataModel>(async (report) =>
            await ExecuteAsync(() => GenerateReportAsync(report), showShadowAnimation: false)));

        /// <summary>
        /// Asks first, then generates the report again from the definition whose file name it has.
        /// </summary>
        public Command<OrderItemReportNameView> RegenerateOrderReportCommand => _regenerateOrderReportCommand ?? (_regenerateOrderReportCommand = new Command<OrderItemReportNameView>(async (item) =>
            await ExecuteAsync(async () =>
            {
                // The work runs in AcceptDelegate, so nothing is generated unless the user
                // confirms.
                var navigationModel = new AlertViewNavigationModel
                {
                    Message = Resource.Reports_RegenerateDocument,
                    IsConfirmationAlert = true,
                    AcceptDelegate = async () => await ExecuteAsync(async () =>
                    {
                        // The variable view is fetched once and reused to compose every
                        // definition's file name.
                        var variableView = await DependencyResolver.Resolve<IReportService>().GetOrderItemVariableReportView(ServiceOrderItemId);
                        ReportDefinitionDataModel report = null;
                        // Every definition is tried with no early break, so when two definitions
                        // compose the same name, the later one is used.
                        foreach (var definition in Reports.AvailableReportsList.ToList())
                        {
                            var name = await DependencyResolver.Resolve<IReportNameService>().ComposeOrderItemReportFileNameAsync(definition.ReportDefinitionId, variableView);
                            // The comparison is ordinal and case-sensitive.
                            if (name.filename.Equals(item.FileName)) report = definition;
                        }

                        // No available definition composes the tapped file's name, so there is
                        // nothing to regenerate from.
                        if (report == null)
                        {
                            await NavigationService.AlertAsync(Resource.Reports_MissingReport, string.Empty, string.Empty);
                        }
                        else
                        {
                            await GenerateReportAsync(report);
                        }
                    }, showShadowAnimation: false)
                };
                await NavigationService.PushPopupAsync<Alerts.AlertViewModel>(navigationModel);
            }, showShadowAnimation: false)));

        public Command<OrderItemReportNameView> ReportFileSelectedCommand => _reportFileSelectedCommand ?? (_reportFileSelectedCommand = new Command<OrderItemReportNameView>(async (item) =>
            await ExecuteAsync(async () =>
            {
                // The file lives in the item's report folder under its listed name.
                var path = System.IO.Path.Combine(FilePathUtils.GetReportFolderPath("ServiceOrderItem", ServiceOrderItemId), item.FileName);
                await DependencyResolver.Resolve<ISydabexFileSystem>().LaunchFileAsync(path);
            })));

        public Command<OrderItemReportNameView> RemoveOrderReportCommand => _removeOrderReportCommand ?? (_removeOrderReportCommand = new Command<OrderItemReportNameView>(async (item) =>
            await ExecuteAsync(async () =>
            {
                var path = FilePathUtils.GetReportFolderPath("ServiceOrderItem", ServiceOrderItemId);
                // Deletes the file from the item's report folder.
                await DependencyResolver.Resolve<IFileService>().RemoveFileAsync(path, item.FileName);
                // Rereads the folder so the deleted file leaves the list.
                Reports.UpdateReportList(Model.GetReports(ServiceOrderItemId));
            }, showShadowAnimation: false)));

        /// <summary>
        /// The null-conditional on Reports covers a Cleanup that runs before InitializeAsync has
        /// set it.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            Reports?.Dispose();
            LabelReport = null;
            Model = null;
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // There is no null check here: the navigation data must carry this model.
            var data = navigationData.GetDataOfType<LabelsReportsViewNavigationModel>();

            // Set first, because every load that follows is keyed by the item id.
            ServiceOrderItemId = data.ServiceOrderItemId;

            CurrentMeasurementViewPage = MeasurementViewPage.LabelsAndReports;

            // Model must exist before the loads below, which all go through it.
            Model = new LabelsReportsModel();

            LabelReport = await Model.GetLabelReportViewAsync(ServiceOrderItemId);

            // Reports is filled completely before it is assigned, so the page sees a single change
            // with the full data.
            var reports = new OrderItemReportsDataModel();
            reports.InitializeDataModel(await Model.GetAvailableReportDefinitionAsync(ServiceOrderItemId), Model.GetReports(ServiceOrderItemId));
            Reports = reports;

            // The item info view model gets the same item id and the priority display setting
            // passed in with the navigation.
            var model = new OrderItemInfoViewNavigationModel
            {
                ServiceOrderItemId = ServiceOrderItemId,
                DisplayAssetPriorityModel = data.DisplayAssetPriorityModel
            };

            OrderItemInfoViewModel = new OrderItemInfoViewModel();
            await OrderItemInfoViewModel.InitializeAsync(model);

            // The base initialization runs last, after all of this page's own data has been
            // loaded.
            await base.InitializeAsync(navigationData);
        }

        public override void Subscribe()
        {
            // The message name is the enum member's name, produced by the "G" format, and the
            // popups must send under the same name.
            MessagingCenter.Subscribe<BaseViewModel, NextServiceUpdateResultView>(this, MessagingEnum.NextServiceUpdated.ToString("G"), (sender, result) =>
            {
                ShowNextService(result.NextServiceDate, result.NextServiceLevel);
            });

            // The label settings popup answers with (row, column, report definition).
            MessagingCenter.Subscribe<BaseViewModel, (int row, int column, int reportDefinitionId)>(this, MessagingEnum.ItemLabelPrintStartingPositionAquired.ToString("G"), async (sender, position) =>
            {
                await ExecuteAsync(async () =>
                {
                    // The row and column the user picked are passed as the start cell on the
                    // sheet.
                    await Model.GenerateItemAssetSummaryReportAsync(ServiceOrderItemId, position.reportDefinitionId, position.row, position.column);
                    // Rereads the folder so the new file shows up in the list.
                    Reports.UpdateReportList(Model.GetReports(ServiceOrderItemId));
                }, showShadowAnimation: false);
            });

            base.Subscribe();
        }

        public override void UnSubscribe()
        {
            // Each handler is removed with the same sender type, payload type and message name it
            // was added with; any mismatch would leave that handler registered.
            MessagingCenter.Unsubscribe<BaseViewModel, NextServiceUpdateResultView>(this, MessagingEnum.NextServiceUpdated.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, (int row, int column, int reportDefinitionId)>(this, MessagingEnum.ItemLabelPrintStartingPositionAquired.ToString("G"));
            base.UnSubscribe();
        }

        /// <summary>
        /// Asset detail reports, reports that need a start cell, and plain reports each take a
        /// separate path.
        /// </summary>
        private async Task GenerateReportAsync(ReportDefinitionDataModel report)
        {
            // Labels per sheet across and down, from the definition's page setup.
            var (horizontalCount, verticalCount) = await Model.GetReportDefinitionAsync(report.ReportDefinitionId);
            // An asset detail report goes through the facade whatever its page setup says.
            if (report.ReportType.ToReportTypeGroup() == ReportTypeGroup.AssetDetailReport)
            {
                await DependencyResolver.Resolve<IAssetDetailFacade>().GenerateReportsByItemAsync(LabelReport.ServiceOrderId, ServiceOrderItemId, report.ReportDefinitionId);
            }
            else if (horizontalCount > Constants.Numbers.ONE || verticalCount > Constants.Numbers.ONE)
            {
                // A null count compares as false, so only a count above 1 reaches here; for
                // example, 3 across and 10 down opens the popup with 3 columns and 10 rows, and a
                // null count in this branch becomes 1.
                var navigationModel = new LabelSettingsPopupViewNavigationModel
                {
                    // Labels across the sheet are its columns, labels down its rows, as the sheet is laid out.
                    AvailableColumnCount = horizontalCount ?? Constants.Numbers.ONE,
                    AvailableRowCount = verticalCount ?? Constants.Numbers.ONE,
                    ReportDefinition = report.ReportDefinitionId,
                    OrderLevelReport = false
                };
                await NavigationService.PushPopupAsync<LabelSettingsPopupViewModel>(navigationModel);
                // Returns before the refresh, because generation happens later in the
                // ItemLabelPrintStartingPositionAquired handler, which refreshes the list itself.
                return;
            }
            else
            {
                // A null row and column mean no start cell, since the sheet holds one label.
                await Model.GenerateItemAssetSummaryReportAsync(ServiceOrderItemId, report.ReportDefinitionId, null, null);
            }

            // Rereads the folder so the new file shows up in the list.
            Reports.UpdateReportList(Model.GetReports(ServiceOrderItemId));
        }

        private void ShowNextService(DateTime? nextServiceDate, string nextServiceLevel)
        {
            // Shared by the segment command and the NextServiceUpdated handler.
            LabelReport.NextServiceDate = nextServiceDate;
            LabelReport.NextServiceLevel = nextServiceLevel;
            // The view is plain data, so the page rereads it as a whole.
            RaisePropertyChanged(nameof(LabelReport));
        }
    }
}
