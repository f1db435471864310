namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Measurement batch a custom field belongs to.
    /// </summary>
    public enum CustomFieldBatchType
    {
    }
}
