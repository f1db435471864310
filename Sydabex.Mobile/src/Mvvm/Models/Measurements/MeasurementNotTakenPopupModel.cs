/*
 * Holds the editable state of a popup that records why a measurement point was not taken, or asks
 * for the point to be measured again. InitializeMeasurementNotTakenPopupModelAsync loads any
 * stored not-taken record for MeasurementPointId into the bound properties. UpdateNotTakenAsync
 * checks the reason and sends the current values as one descriptor to the command service, while
 * RetakeMeasurementAsync sends only the point id. Services are resolved from DependencyResolver on
 * each call and are not kept in fields.
 */
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Exceptions;
using Sydabex.Core.Lib.Enums;
using Sydabex.Services.Services.Globalization.Interfaces;
using Sydabex.Services.Services.Measurements.Interfaces;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Service.Descriptors;


namespace Sydabex.Mobile.Mvvm.Models.Measurements
{
    /// <summary>
    /// Popup state for marking a measurement point as not taken with a reason, or for retaking it.
    /// MeasurementPointId must be set before any call.
    /// </summary>
    public sealed class MeasurementNotTakenPopupModel : BaseModel
    {
        /// <summary>
        /// Backing fields start at language defaults (false, null, the enum's zero value, 0) until
        /// a setter or InitializeMeasurementNotTakenPopupModelAsync fills them.
        /// </summary>
        private bool _hideFromCertificate;
        private string _measurementNotTakenReason;
        private MeasurementNotTakenResult _measurementNotTakenResult;
        private int _measurementPointId;

        public int MeasurementPointId
        {
            get => _measurementPointId;
            set
            {
                // Assigning the current value returns early, so bindings are not notified again.
                if (value == _measurementPointId) return;
                _measurementPointId = value;
                RaisePropertyChanged(nameof(MeasurementPointId));
            }
        }

        /// <summary>
        /// True means the measurement is hidden.
        /// </summary>
        public bool HideFromCertificate
        {
            get => _hideFromCertificate;
            set
            {
                if (value == _hideFromCertificate) return;
                _hideFromCertificate = value;
                OnPropertyChanged(nameof(HideFromCertificate));
            }
        }

        public string MeasurementNotTakenReason
        {
            get => _measurementNotTakenReason;
            set
            {
                // String == compares by value, so null and an empty string count as different and
                // switching between them raises a notification.
                if (value == _measurementNotTakenReason) return;
                _measurementNotTakenReason = value;
                OnPropertyChanged(nameof(MeasurementNotTakenReason));
            }
        }

        public MeasurementNotTakenResult MeasurementNotTakenResult
        {
            get => _measurementNotTakenResult;
            set
            {
                if (value == _measurementNotTakenResult) return;
                _measurementNotTakenResult = value;
                OnPropertyChanged(nameof(MeasurementNotTakenResult));
            }
        }

        public MeasurementNotTakenPopupModel()
        { }

        public async Task InitializeMeasurementNotTakenPopupModelAsync()
        {
            var notTakenView = await DependencyResolver.Resolve<Sydabex.Services.Services.Measurements.Interfaces.IMeasurementInitService>().GetMeasurementNotTakenViewAsync(MeasurementPointId);
            // When no not-taken record exists, the current popup values are kept.
            if (notTakenView == null)
                return;
            
            // A missing result falls back to NotTakenCantBeFixed.
            MeasurementNotTakenResult = notTakenView.MeasurementNotTakenResult ?? MeasurementNotTakenResult.NotTakenCantBeFixed;
            // The stored reason is copied as is, even if blank; the non-blank rule is enforced
            // only when saving.
            MeasurementNotTakenReason = notTakenView.MeasurementNotTakenReason;
            HideFromCertificate = notTakenView.HideFromCertificate;
        }

        /// <summary>
        /// Update measurement not taken action
        /// </summary>
        public async Task UpdateNotTakenAsync()
        {
            IGlobalizationService globalizationService = DependencyResolver.Resolve<IGlobalizationService>();
            // A reason is mandatory. The localized message is raised as a BusinessException, and
            // nothing is saved.
            if (string.IsNullOrWhiteSpace(MeasurementNotTakenReason))
                throw new BusinessException(globalizationService.GetString("Sydabex_Measurement_MeasurementNotTaken_PleaseSpecifyReason"));

            // The descriptor takes the four current property values as they are at this moment;
            // MeasurementPointId itself is not checked, so an unset id of 0 is sent unchanged.
            var descriptor = new MeasurementNotTakenDescriptor
            {
                Result = MeasurementNotTakenResult,
                HideFromCertificate = HideFromCertificate,
                MeasurementPointId = MeasurementPointId,
                Reason = MeasurementNotTakenReason
            };

            await DependencyResolver.Resolve<IMeasurementCommandService>().UpdateNotTakenAsync(descriptor);
        }

        /// <summary>
        /// No reason check is made here, unlike UpdateNotTakenAsync.
        /// </summary>
        public async Task RetakeMeasurementAsync() =>
            await DependencyResolver.Resolve<IMeasurementCommandService>().RetakeMeasurementAsync(MeasurementPointId);
    }
}
