namespace Sydabex.Core.Shared.Reports.Models
{
    /// <summary>
    /// A report row with the images of <see cref="IBaseImage"/> (the order item row, which adds more barcodes of its own).
    /// </summary>
    public interface IExtendedBaseImageReport : IBaseImage
    {
    }
}
