/*
 * Defines a parameter for one service measurement, typed by a ServiceParameterMask value, with a
 * string DefaultValue and an IsDeleted flag.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    public class ServiceParameter : BaseEntity
    {
        #region Public Properties

        public ServiceParameterMask ParameterType { get; set; }

        public string DefaultValue { get; set; }

        public bool IsDeleted { get; set; }

        public int ServiceMeasurementId { get; set; }

        #endregion

    }
}
