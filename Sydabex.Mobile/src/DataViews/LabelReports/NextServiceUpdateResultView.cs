/*
 * Snapshots an asset service record's next service level, its code and its date into a read-only
 * result.
 */
using System;
using Sydabex.Entities.Assets;

namespace Sydabex.Mobile.DataViews.LabelReports
{
    public class NextServiceUpdateResultView
    {
        public string NextServiceLevel { get; private set; }
        public string NextServiceLevelCode { get; private set; }
        public DateTime? NextServiceDate { get; private set; }

        /// <summary>
        /// The values are copied at call time. The private setters leave this factory as the only
        /// way to fill them, and a null asr throws NullReferenceException.
        /// </summary>
        public static NextServiceUpdateResultView CreateResult(AssetServiceRecord asr)
        {
            return new NextServiceUpdateResultView
            {
                NextServiceLevel = asr.NextServiceLevel,
                NextServiceLevelCode = asr.NextServiceLevelCode,
                NextServiceDate = asr.NextServiceDate
            };
        }
    }
}
