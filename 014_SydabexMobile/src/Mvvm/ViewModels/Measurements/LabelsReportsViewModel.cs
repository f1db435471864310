using Sydabex.Mobile.DataViews.LabelReports;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.NavigationServices;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    public sealed class LabelsReportsViewModel : BaseMeasurementsViewModel
    {
        private LabelReportView _labelReport;

        private LabelsReportsModel Model { get; set; }

        public LabelReportView LabelReport
        {
            get => _labelReport;
            set
            {
                _labelReport = value;
                RaisePropertyChanged(nameof(LabelReport));
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();
            LabelReport = null;
            Model = null;
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<LabelsReportsViewNavigationModel>();

            ServiceOrderItemId = data.ServiceOrderItemId;

            CurrentMeasurementViewPage = MeasurementViewPage.LabelsAndReports;

            Model = new LabelsReportsModel();

            LabelReport = await Model.GetLabelReportViewAsync(ServiceOrderItemId);

            var model = new OrderItemInfoViewNavigationModel
            {
                ServiceOrderItemId = ServiceOrderItemId,
                DisplayAssetPriorityModel = data.DisplayAssetPriorityModel
            };

            OrderItemInfoViewModel = new OrderItemInfoViewModel();
            await OrderItemInfoViewModel.InitializeAsync(model);

            await base.InitializeAsync(navigationData);
        }
    }
}
