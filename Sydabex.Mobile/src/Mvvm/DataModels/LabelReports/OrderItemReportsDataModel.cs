/*
 * Tracks report choices for an order item: the report definitions that can be generated and the
 * reports already generated. Each list is paired with a flag telling whether it has any entries.
 * InitializeDataModel fills both lists and flags. UpdateReportList later replaces only the
 * generated list and its flag.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using Sydabex.Core.Helpers;
using Sydabex.Mobile.DataModels;
using Sydabex.Data.Views.Reports;
using Sydabex.Mobile.Extensions;

namespace Sydabex.Mobile.Mvvm.DataModels.LabelReports
{
    public class OrderItemReportsDataModel : BaseDataModel
    {
        private bool _reportDefinitionAvailable;
        private bool _generatedDocumentsPresent;
        private ObservableCollection<ReportDefinitionDataModel> _availableReportsList;
        private ObservableCollection<OrderItemReportNameView> _reports;

        /// <summary>
        /// Base disposal runs first. Both lists are then nulled through their setters, so bound
        /// views receive a change notification.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            AvailableReportsList = null;
            Reports = null;
        }

        public bool ReportDefinitionAvailable
        {
            get => _reportDefinitionAvailable;
            set
            {
                if (value == _reportDefinitionAvailable) return;
                _reportDefinitionAvailable = value;
                OnPropertyChanged(nameof(ReportDefinitionAvailable));
            }
        }

        public ObservableCollection<OrderItemReportNameView> Reports
        {
            get => _reports;
            set
            {
                if (ReferenceEquals(value, _reports)) return;
                _reports = value;
                OnPropertyChanged(nameof(Reports));
            }
        }
        
        public bool GeneratedDocumentsPresent
        {
            get => _generatedDocumentsPresent;
            set
            {
                if (value == _generatedDocumentsPresent) return;
                _generatedDocumentsPresent = value;
                OnPropertyChanged(nameof(GeneratedDocumentsPresent));
            }
        }

        public ObservableCollection<ReportDefinitionDataModel> AvailableReportsList
        {
            get => _availableReportsList;
            set
            {
                if (ReferenceEquals(value, _availableReportsList)) return;
                _availableReportsList = value;
                OnPropertyChanged(nameof(AvailableReportsList));
            }
        }
        
        /// <summary>
        /// Both sequences must be non-null, since Select and ToObservableCollection enumerate them.
        /// </summary>
        public void InitializeDataModel(IEnumerable<ServiceOrderItemReportsView> availableReportDefinitions, IEnumerable<OrderItemReportNameView> readyReports)
        {
            // Each definition view is mapped to a ReportDefinitionDataModel through SydabexMapper.
            // Each flag is computed from its new collection right after it is built, so two empty
            // inputs leave both flags false.
            AvailableReportsList = availableReportDefinitions.Select(SydabexMapper.Map<ReportDefinitionDataModel>).ToObservableCollection();
            ReportDefinitionAvailable = AvailableReportsList.Any();
            Reports = readyReports.ToObservableCollection();
            GeneratedDocumentsPresent = Reports.Any();
        }

        public void UpdateReportList(IEnumerable<OrderItemReportNameView> readyReports)
        {
            // Replaces the collection rather than editing it, so the Reports binding sees one
            // property change. The available definitions and ReportDefinitionAvailable are left as
            // they were.
            Reports = readyReports.ToObservableCollection();
            GeneratedDocumentsPresent = Reports.Any();
        }
    }
}
