namespace Sydabex.Core.Lib.EnvFactorUom
{
    /// <summary>
    /// Valid range of an environment factor in one unit of measure.
    /// </summary>
    public class UomRange
    {
        public UomRange(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; }
        public double Max { get; }
    }
}
