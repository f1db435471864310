/*
 * Holds an RDLC template's bytes and file name for a report definition, with an optional Condition
 * string and optional ClientVendorId.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    public class ReportVariant: BaseEntity
    {
        #region Model Properties

        public int ReportDefinitionId { get; set; }
        public byte[] RdlcTemplate { get; set; }
        public string RdlcFileName { get; set; }
        public string Condition { get; set; }
        public int? ClientVendorId { get; set; }

        #endregion

    }
}
