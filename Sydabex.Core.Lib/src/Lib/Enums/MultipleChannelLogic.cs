namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How readings of several channels are combined; the synonyms name the same logic.
    /// </summary>
    public enum MultipleChannelLogic
    {
        CombinedFromAll = 0,
        And = CombinedFromAll,
        IndividualAcrossChannels = 1,
        IndividualAcross = IndividualAcrossChannels,
        IndividualAcrossLogic = IndividualAcrossChannels,
        This_Reading_Recorded_ = IndividualAcrossChannels,
        IndividualDownChannels = 2,
        IndividualDown = IndividualDownChannels,
        IndividualDownLogic = IndividualDownChannels,
        This_Reading_Recorded = IndividualDownChannels,
        GetBest = 3,
        Or = GetBest
    }
}
