/*
 * Holds one client company's summary for binding: its id and name, order and asset counts, the
 * count of processing orders assigned to the employee, the first and last service order creation
 * times, and two flags. Each property has a private backing field. Each setter returns early when
 * the new value equals the stored one, so the base OnPropertyChanged runs only on a real change.
 * No property reads another, so they can be set in any order.
 */
using System;
using Sydabex.Core.Lib.Models;

namespace Sydabex.Mobile.DataModels
{
    public class ClientInfoDataModel: BaseDataModel
    {
        private int _clientCompanyId;
        private int _ordersCount;
        private int _assetsCount;
        private string _companyName;
        private int _processingOrdersAssignedToEmployeeCount;
        private DateTime? _firstServiceOrderCreatedOnUtc;
        private DateTime? _lastServiceOrderCreatedOnUtc;
        private bool _synchronizeCompany;
        private bool _isCurrentEmployeeHaveOrdersAssignment;

        public int ClientCompanyId
        {
            get { return _clientCompanyId; }
            set
            {
                // The early return keeps repeated assignments of the same value, such as reloading
                // identical data, from raising change notifications.
                if (value == _clientCompanyId)
                    return;

                _clientCompanyId = value;
                OnPropertyChanged();
            }
        }

        public bool SynchronizeCompany
        {
            get { return _synchronizeCompany; }
            set
            {
                if (value == _synchronizeCompany)
                    return;

                _synchronizeCompany = value;
                OnPropertyChanged();
            }
        }

        public bool IsCurrentEmployeeHaveOrdersAssignment
        {
            get { return _isCurrentEmployeeHaveOrdersAssignment; }
            set
            {
                if (value == _isCurrentEmployeeHaveOrdersAssignment)
                    return;

                _isCurrentEmployeeHaveOrdersAssignment = value;
                OnPropertyChanged();
            }
        }
        public int OrdersCount
        {
            get { return _ordersCount; }
            set
            {
                if (value == _ordersCount)
                    return;

                _ordersCount = value;
                OnPropertyChanged();
            }
        }

        public int AssetsCount
        {
            get { return _assetsCount; }
            set
            {
                if (value == _assetsCount)
                    return;

                _assetsCount = value;
                OnPropertyChanged();
            }
        }

        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                // String == compares by value and is case-sensitive, so changing "abc" to "ABC"
                // notifies, while assigning null over null does not.
                if (value == _companyName)
                    return;

                _companyName = value;
                OnPropertyChanged();
            }
        }

        public int ProcessingOrdersAssignedToEmployeeCount
        {
            get { return _processingOrdersAssignedToEmployeeCount; }
            set
            {
                // Counts are stored as given, with no range check, so a negative value passes
                // through and notifies like any other.
                if (value == _processingOrdersAssignedToEmployeeCount)
                    return;

                _processingOrdersAssignedToEmployeeCount = value;
                OnPropertyChanged();
            }
        }

        public DateTime? FirstServiceOrderCreatedOnUtc
        {
            get { return _firstServiceOrderCreatedOnUtc; }
            set
            {
                // Lifted == on DateTime? treats two nulls as equal and compares only ticks, so
                // values that differ only in DateTimeKind count as equal and do not notify.
                if (value == _firstServiceOrderCreatedOnUtc)
                    return;

                _firstServiceOrderCreatedOnUtc = value;
                OnPropertyChanged();
            }
        }

        public DateTime? LastServiceOrderCreatedOnUtc
        {
            get { return _lastServiceOrderCreatedOnUtc; }
            set
            {
                if (value == _lastServiceOrderCreatedOnUtc)
                    return;

                _lastServiceOrderCreatedOnUtc = value;
                OnPropertyChanged();
            }
        }
    }
}
