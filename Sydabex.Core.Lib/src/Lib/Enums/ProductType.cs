namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of product.
    /// </summary>
    public enum ProductType
    {
    }
}
