using System;

namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Parts of a service order copied with it. The popup's three options are the flags the
    /// copy service tests under its own names.
    /// </summary>
    [Flags]
    public enum CopyOrderFlag
    {
        None = 0,
        MeasurementForm = 1,
        MeasurementPoints = MeasurementForm,
        TechnicianAssignments = 2,
        Roles = TechnicianAssignments,
        ToolAssignment = 4,
        MeasurementTools = ToolAssignment,
        CopyToolUsage = ToolAssignment,
        CopyCompletedWorks = 8
    }
}
