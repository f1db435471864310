namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Ids of the predefined asset ranges that measurement initialization looks for. Nominal1Up
    /// and Nominal1Down are the raised and lowered variants of Nominal1 used by up/down sets.
    /// </summary>
    public enum DefaultAssetRange
    {
        Custom = 1,
        Nominal1 = 2,
        Nominal1Up = 3,
        Nominal1Down = 4,
        AccuracyClass1 = 5,
        AccuracyClassIII = 6,
        FifteenHundreds1 = 7,
        FifteenHundreds2 = 8,
        Trivalent = 9,
        Sinodal = 10,
        Sensitivity10mg = 11,
        Sensitivity1mgIndividual = 12,
        LargeSchalaExternal = 13,
        LargeExternalCapsules17421 = 14
    }
}
