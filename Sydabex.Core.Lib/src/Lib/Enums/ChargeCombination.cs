namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How a service group charge is combined with the charges of its items.
    /// </summary>
    public enum ChargeCombination
    {
        CombineSum = 0,
        CombineUpdateToGroup = 1,
        CombineReplaceWithGroupToLower = 2,
        CombineReplaceWithGroupToHigher = 3,
        CombineSeparate = 4,
        CombineKeepOrder = 5
    }
}
