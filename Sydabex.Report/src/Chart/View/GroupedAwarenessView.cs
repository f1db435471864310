/*
 * Collects AwarenessView entries under one parameter id, min, nominal and max limits and
 * specification name, with a drawing color and view index; the constructor starts the list empty,
 * so entries can be added at once.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Sydabex.Report.Chart.View
{
    public sealed class GroupedAwarenessView
    {
        public GroupedAwarenessView()
        {
            AwarenessViews = new List<AwarenessView>();
        }

        public int ParameterId { get; set; }

        public decimal Minimum { get; set; }

        public decimal Nominal { get; set; }

        public decimal Maximum { get; set; }

        public string SpecificationName { get; set; }

        public Color Color { get; set; }

        public int ViewIndex { get; set; }

        public IList<AwarenessView> AwarenessViews { get; set; }

        /// <summary>
        /// Joins index, parameter id, nominal and specification with hyphens, e.g. 2-15-10.5-Main.
        /// </summary>
        public override string ToString()
        {
            return $"{ViewIndex}-{ParameterId}-{Nominal}-{SpecificationName}";
        }
    }
}
