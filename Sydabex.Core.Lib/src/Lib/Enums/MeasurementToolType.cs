namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Role of a tool on a measurement point; the synonyms name the same role.
    /// </summary>
    public enum MeasurementToolType
    {
        Primary = 0,
        Basic = Primary,
        Main = Primary,
        Mt1 = Primary,
        Tool = Primary,
        Secondary = 1,
        Additional = Secondary,
        Backup = Secondary,
        Mt2 = Secondary,
        Tool2 = Secondary,
        Auxiliary = 2,
        AUX_TOOL = Auxiliary,
        Sensor = 3
    }
}
