using System;

namespace Sydabex.Report.Datasets
{
    /// <summary>
    /// Row of the "SydabexExternalData" dataset. The mobile app has no external data, so the
    /// dataset is always bound empty.
    /// </summary>
    [Serializable]
    public sealed class ExternalDataReport
    {
        public int ServiceOrderItemId { get; set; }
    }
}
