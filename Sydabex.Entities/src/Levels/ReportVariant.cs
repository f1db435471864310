/*
 * Stores an alternate RDLC template for a report definition, as raw bytes with its file name. It
 * may be tied to a client vendor through a nullable key and carries a Condition string.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Levels
{
    public class ReportVariant : BaseEntity
    {
        public int ReportDefinitionId { get; set; }

        public byte[] RdlcTemplate { get; set; }

        public string RdlcFileName { get; set; }

        /// <summary>
        /// Free text; nothing in this entity evaluates it.
        /// </summary>
        public string Condition { get; set; }

        public int? ClientVendorId { get; set; }

        public virtual Companies.ClientVendor ClientVendor { get; set; }

        public virtual ReportDefinition ReportDefinition { get; set; }
    }
}
