namespace Sydabex.Core.Constants
{
    /// <summary>
    /// Preference keys of the charges page flags.
    /// </summary>
    public static class AppConstants
    {
        public const string DISPLAY_GENERAL_CHARGES_FLAG = "DISPLAY_GENERAL_CHARGES_FLAG";
        public const string DISPLAY_NTE_CHARGES_FLAG = "DISPLAY_NTE_CHARGES_FLAG";
    }
}
