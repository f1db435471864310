/*
 * Pairs a service level's id with its display name, raising a change notification whenever either
 * value actually changes.
 */
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    public sealed class ServiceLevelPriceDataModel : BaseDataModel
    {
        #region Properties

        private int _serviceLevelId;

        public int ServiceLevelId
        {
            get => _serviceLevelId;
            set
            {
                // Reassigning the current id is ignored, so a default instance first notifies when
                // an id other than 0 is set.
                if (value == _serviceLevelId)
                {
                    return;
                }

                _serviceLevelId = value;
                OnPropertyChanged(nameof(ServiceLevelId));
            }
        }

        private string _serviceLevelName;

        public string ServiceLevelName
        {
            get => _serviceLevelName;
            set
            {
                if (value == _serviceLevelName)
                {
                    return;
                }

                _serviceLevelName = value;
                OnPropertyChanged(nameof(ServiceLevelName));
            }
        }
        #endregion
    }
}
