using Sydabex.Core.Entity;
using Sydabex.Entities.Commons;
using System;

namespace Sydabex.Entities.Companies
{
    /// <summary>
    /// Represents a CertificationCapability entity that holds a limit measurement technique within a certification
    /// </summary>
    public class CertificationCapability : BaseEntity
    {
        /// <summary>
        /// Represents the certification id of the certification capability
        /// </summary>
        public int CertificationId { get; set; }

        /// <summary>
        /// Represents the measurement technique id in relation to the parameter of the certification capability
        /// </summary>
        public int TechniqueId { get; set; }

        /// <summary>
        /// Represents the parameter id the certification capability belongs
        /// </summary>
        public int ParameterId { get; set; }

        /// <summary>
        /// Represents the minimum value in range
        /// </summary>
        public double? RangeMin { get; set; }

        /// <summary>
        /// Represents the maximum value in range
        /// </summary>
        public double? RangeMax { get; set; }

        /// <summary>
        /// Determines if the 'RangeMax' value is include in the range specification
        /// </summary>
        public bool IsRangeEndInclusive { get; set; }

        /// <summary>
        /// Represents the 'gain' value that applies to a given limit expression (i.e. "0.01000 x R + 0.0004 x L")
        /// </summary>
        [Obsolete("Should be removed in Release 3.0")]
        public double? Gain { get; set; }

        /// <summary>
        /// Represents the 'offset' value that applies to a given limit expression (i.e. 0.01000 x R + "0.000400 x L")
        /// </summary>
        [Obsolete("Should be removed in Release 3.0")]
        public double? Offset { get; set; }

        /// <summary>
        /// Represents the uncertainty limit expression from a capability (i.e: "0.01+0.0001*R")
        /// </summary>
        public string CmcExpression { get; set; }

        /// <summary>
        /// Represents the clarification for the uncertainty
        /// </summary>
        public string CmcClarification { get; set; }

        /// <summary>
        /// Represents the comment surrounding the uncertainty
        /// </summary>
        public string CmcComment { get; set; }

        /// <summary>
        /// The related certification navigation property
        /// </summary>
        public virtual Certification Certification { get; set; }

        /// <summary>
        /// The related technique navigation property
        /// </summary>
        public virtual Technique Technique { get; set; }

        /// <summary>
        /// The related navigation property of Parameter from Measurement Technique
        /// </summary>
        public virtual Parameter Parameter { get; set; }
    }
}
