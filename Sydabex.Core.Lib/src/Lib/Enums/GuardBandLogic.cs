namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Guard band rule applied to a measurement set; a missing value reads as 0.
    /// </summary>
    public enum GuardBandLogic
    {
    }
}
