/*
 * Serializable report row holding one named attribute value for an asset id.
 */
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public class AssetAttributeReport
    {
        public int AssetId { get; set; }
        public string AttributeName { get; set; }
        public string AttributeValue { get; set; }
    }
}
