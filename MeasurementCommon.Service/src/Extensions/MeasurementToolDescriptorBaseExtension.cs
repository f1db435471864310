/*
 * Decides whether any identifying or service detail of a tool descriptor was entered by hand. A
 * descriptor counts as empty only when nine text properties are null, empty or whitespace and both
 * service dates are unset. The negated helper is kept for readable call sites.
 */
using MeasurementCommon.Service.Descriptors.Base;

namespace MeasurementCommon.Service.Extensions
{
    public static class MeasurementToolDescriptorBaseExtension
    {
        /// <summary>
        /// Returns true as soon as any single checked property holds a value. A descriptor whose
        /// only content is a tool name still counts as manually entered.
        /// </summary>
        public static bool ContainsManuallyEnteredToolFields(this MeasurementToolDescriptorBase measurementToolDescriptorBase)
        {
            // Whitespace-only strings count as empty, so a field holding only spaces does not
            // count as entered data.
            var areAllToolPropertiesNull =
                string.IsNullOrWhiteSpace(measurementToolDescriptorBase.AssetTag)
                && string.IsNullOrWhiteSpace(measurementToolDescriptorBase.AssetUser)
                && string.IsNullOrWhiteSpace(measurementToolDescriptorBase.SerialNumber)
                && string.IsNullOrWhiteSpace(measurementToolDescriptorBase.ToolName)
                && string.IsNullOrWhiteSpace(measurementToolDescriptorBase.ToolDescription)
                && string.IsNullOrWhiteSpace(measurementToolDescriptorBase.ToolTypeName)
                && string.IsNullOrWhiteSpace(measurementToolDescriptorBase.CalibratedBy)
                && string.IsNullOrWhiteSpace(measurementToolDescriptorBase.CertificateNumber)
                && string.IsNullOrWhiteSpace(measurementToolDescriptorBase.Manufacturer)
                && !measurementToolDescriptorBase.LastServiceDate.HasValue
                && !measurementToolDescriptorBase.NextServiceDate.HasValue;

            // Inverted so callers can ask the positive question.
            return !areAllToolPropertiesNull;
        }

        /// <summary>
        /// Exact negation of ContainsManuallyEnteredToolFields, so a descriptor with no entered
        /// values returns true.
        /// </summary>
        public static bool DoesNotContainsManuallyEnteredToolFields(this MeasurementToolDescriptorBase measurementToolDescriptorBase)
        {
            return !measurementToolDescriptorBase.ContainsManuallyEnteredToolFields();
        }
    }
}
