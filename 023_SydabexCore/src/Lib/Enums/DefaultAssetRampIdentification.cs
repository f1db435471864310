namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Ids of the predefined asset ramp identifications that measurement initialization looks for.
    /// </summary>
    public enum DefaultAssetRampIdentification
    {
        Sensitivity1 = 1,
        Sensitivity2 = 2,
        Sensitivity10MiliGram = 3,
        Sensitivity10MiliGramCapsulas = 4,
        DynamicTest123 = 5,
        DynamicTestClassIII = 6,
        ExternalScreenMeasurement = 7
    }
}
