/*
 * Serializable value-type row for one document revision, with its originator, time, revision
 * number, document name, service order id and optional item id.
 */
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public struct DocumentReport
    {
        public string RevisionOriginator { get; set; }
        public DateTime RevisionDateTime { get; set; }

        public int ServiceOrderId { get; set; }
        public int? ServiceOrderItemId { get; set; }

        public int RevisionNumber { get; set; }

        public string DocumentName { get; set; }
    }
}
