/*
 * Holds the keys used to look up the uncertainties that apply to one measurement: company,
 * measurement, technique, UUT tool type, parameter and a client-side date. Create sets all six
 * values in one call.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Services.Descriptors.Uncertainties
{
    public sealed class GetApplicableUncertaintiesDescriptor
    {
        /// <summary>
        /// The only property with a public setter, so it alone can be changed after Create; the
        /// other five are fixed once built.
        /// </summary>
        public int MeasurementId { get; set; }
        public int TechniqueId { get; private set; }
        public int UutToolTypeId { get; private set; }
        public int ParameterId { get; private set; }
        public int CompanyId { get; private set; }
        public DateTime ClientDate { get; private set; }

        /// <summary>
        /// The private setters leave this factory as the only way, outside the class, to give the
        /// other five properties values.
        /// </summary>
        public static GetApplicableUncertaintiesDescriptor Create(
            int companyId,
            int measurementId,
            int techniqueId,
            int uutToolTypeId,
            int parameterId,
            DateTime clientDate)
        {
            return new GetApplicableUncertaintiesDescriptor
            {
                CompanyId = companyId,
                MeasurementId = measurementId,
                TechniqueId = techniqueId,
                UutToolTypeId = uutToolTypeId,
                ParameterId = parameterId,
                ClientDate = clientDate
            };
        }
    }
}
