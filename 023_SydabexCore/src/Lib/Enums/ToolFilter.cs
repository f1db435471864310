namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Which tools a tool search lists.
    /// </summary>
    public enum ToolFilter
    {
        ActiveTools = 0,
        Available = 1,
        My = 2,
        Area = 3,
        PreviouslyUsed = 4,
        NonLocked = 5,
        FindTool = 6,
        EnterReagent = 7,
        SubGroupsTool = 8,
        MultipleAssetAssignment = 9,
        MeasurementPointPreselection = 10,
        MeasurementBatchPreselection = 11
    }
}
