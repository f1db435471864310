/*
 * Declares the contract for a chart point: its point type, its X and Y position and its title
 * texts.
 */
using Sydabex.Report.Core.Enums;

namespace Sydabex.Report.Chart.Base
{
    /// <summary>
    /// Internal, so the contract is not exposed to code outside this assembly.
    /// </summary>
    internal interface IPerformanceModel
    {
        /// <summary>Type of point.</summary>
        PointType PointType { get; set; }

        /// <summary>Horizontal position.</summary>
        double X { get; set; }

        /// <summary>Vertical position.</summary>
        double Y { get; set; }

        /// <summary>Point title.</summary>
        string Title { get; set; }

        string TitleX { get; set; }

        string TitleY { get; set; }
    }
}
