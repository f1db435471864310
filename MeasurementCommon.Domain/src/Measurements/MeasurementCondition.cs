/*
 * Builds and copies the environmental condition record for a service order item, which owns a
 * collection of per-factor entries. Create expands an environment mask into factors and returns
 * null when the mask yields none, while CreateForSandBox makes a sandbox condition with no
 * factors. CreateCopy produces an unsaved duplicate with a fresh UniqueId and cloned factors, and
 * Reset and GetMetadata touch only the modification stamp and the service order item key.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Lib.Extensions;
using MeasurementCommon.Domain.Models.Orders;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeasurementCommon.Domain.Models.Measurements
{
    /// <summary>
    /// Represents a set of conditions required for a measurement (like temperature and humidity).
    /// This condition could be part of a SO or could be an ad-hoc set-up.
    /// </summary>
    public class MeasurementCondition : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata, IRowVersion
    {
        #region Statics
        public static MeasurementCondition Create(int serviceOrderItemId, EnvironmentMask environmentMask)
        {
            var environmentFactors = environmentMask.ToEnvironmentFactors();

            // An empty mask produces no condition at all, so callers of Create must handle a null
            // result rather than an empty factor list.
            if (!environmentFactors.Any())
            {
                return null;
            }

            var mCondition = new MeasurementCondition()
            {
                ServiceOrderItemId = serviceOrderItemId,
                IsSandbox = false,
                LastModifiedOnUtc = null
            };

            // Factors are attached after the object initializer because each is created with a
            // back reference to mCondition, which cannot be used inside its own initializer; their
            // MeasurementConditionId stays 0, so the link rests on that reference.
            mCondition.MeasurementConditionFactors = environmentFactors.Select(item => MeasurementConditionFactor.Create(item, mCondition))
                                                                        .ToList();

            return mCondition;
        }

        public void Reset()
        {
            // Only the modification stamp is cleared; factors, keys and the sandbox flag are kept.
            LastModifiedOnUtc = null;
        }

        public static MeasurementCondition CreateForSandBox(int serviceOrderItemId)
        {
            // The factor collection is left unset here, unlike Create, which fills at least one
            // factor or returns null.
            return new MeasurementCondition
            {
                ServiceOrderItemId = serviceOrderItemId,
                IsSandbox = true,
                LastModifiedOnUtc = null
            };
        }
        #endregion

        #region Properties

        public int ServiceOrderItemId { get; set; }
        public bool IsSandbox { get; set; }

        public DateTime? LastModifiedOnUtc { get; set; }

        #endregion

        #region Navigation Properties

        public virtual ServiceOrderItem ServiceOrderItem { get; set; }
        #endregion

        #region etc
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public byte[] DataVersion { get; set; }

        public virtual ICollection<Measurement> Measurements { get; set; }

        public virtual ICollection<MeasurementConditionFactor> MeasurementConditionFactors { get; set; }

        #endregion

        public string GetMetadata()
        {
            // For ServiceOrderItemId 42 the metadata is just "42".
            return ServiceOrderItemId.ToString();
        }

        public MeasurementCondition CreateCopy()
        {
            // Id 0 and a new UniqueId mark the copy as a separate record; timestamps,
            // LastModifiedOnUtc and DataVersion are not copied and keep their defaults, and a null
            // factor collection stays null through the ?. operator.
            return new MeasurementCondition()
            {
                Id = 0,
                Measurements = null,
                ServiceOrderItem = null,
                IsSandbox = this.IsSandbox,
                MeasurementConditionFactors = this.MeasurementConditionFactors?.Select(item => item.CloneProperties(true)).ToList(),
                ServiceOrderItemId = this.ServiceOrderItemId,
                UniqueId = Guid.NewGuid()
            };
        }
    }
}
