/*
 * Holds one document revision for a service order, optionally tied to one item, and builds the
 * creator's display name on demand.
 */
using Sydabex.Core.Lib.Utils;

namespace Sydabex.Mobile.Reporting.Storage.Views
{
    public sealed class DocumentView : Sydabex.Database.Interfaces.IQueryView
    {
        public string CreatedByFirstName { get; set; }
        public string CreatedByLastName { get; set; }
        public System.DateTime UpdatedOn { get; set; }
        public int ServiceOrderId { get; set; }
        public int? ServiceOrderItemId { get; set; }
        public int RevisionNumber { get; set; }
        public string DocumentName { get; set; }

        /// <summary>
        /// Recomputed through StringUtils on every call from the two name fields; nothing is
        /// cached.
        /// </summary>
        public string GetFullName() => StringUtils.ComposeFullName(CreatedByFirstName, CreatedByLastName);
    }
}
