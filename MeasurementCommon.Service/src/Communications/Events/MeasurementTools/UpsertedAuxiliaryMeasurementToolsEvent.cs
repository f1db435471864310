/*
 * MediatR notification carrying one descriptor typed as ReferenceStandardDescriptorBase. The
 * instance is stored exactly as passed, without a copy or a null check.
 */
using MediatR;
using MeasurementCommon.Service.Descriptors.Base;

namespace MeasurementCommon.Service.Communications.Events.MeasurementTools
{
    public class UpsertedAuxiliaryMeasurementToolsEvent : INotification
    {
        public ReferenceStandardDescriptorBase ReferenceStandardDescriptorBase { get; }

        public UpsertedAuxiliaryMeasurementToolsEvent(ReferenceStandardDescriptorBase referenceStandardDescriptorBase)
        {
            ReferenceStandardDescriptorBase = referenceStandardDescriptorBase;
        }
    }
}
