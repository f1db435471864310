namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Transformation applied to a value.
    /// </summary>
    public enum TransformationType
    {
        None = 0
    }
}
