using System;

namespace Sydabex.Report.Datasets
{
    /// <summary>
    /// One row of the "SydabexIso" dataset of the asset detail report; the report passes it an
    /// empty list.
    /// </summary>
    [Serializable]
    public class IsoReport
    {
    }
}
