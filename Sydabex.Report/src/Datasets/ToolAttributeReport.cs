/*
 * Serializable name and value attribute row for a tool, keyed by ToolId; ServiceOrderItemId
 * remains but is marked Obsolete.
 */
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public sealed class ToolAttributeReport
    {
        public int ToolId { get; set; }

        public string AttributeName { get; set; }

        public string AttributeValue { get; set; }

        [Obsolete("Don't use it anymore")]
        public int ServiceOrderItemId { get; set; }
    }
}
