/*
 * Holds one standard's id, title, subtitle and group name plus an ApplyForce flag, with no
 * behaviour.
 */
namespace Sydabex.Core.Lib.Models.Measurements.Init
{
    public class MeasurementStandardView
    {
        public int StandardId { get; set; }
        public string StandardTitle { get; set; }
        public string StandardSubtitle { get; set; }
        public string GroupName { get; set; }
        public bool ApplyForce { get; set; }
    }
}
