namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Which tools a tool search lists.
    /// </summary>
    public enum ToolFilter
    {
        // The tools page lists the active tools and the tools of an area's sub-groups through the
        // tool service, which knows them as Available and Area.
        Available = 1,
        ActiveTools = Available,
        My = 2,
        Area = 3,
        PreviouslyUsed = 4,
        NonLocked = 5,
        FindTool = 6,
        EnterReagent = 7,
        SubGroupsTool = Area,
        MultipleAssetAssignment = 9,
        MeasurementPointPreselection = 10,
        MeasurementBatchPreselection = 11
    }
}
