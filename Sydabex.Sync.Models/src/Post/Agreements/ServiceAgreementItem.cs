/*
 * Holds one service agreement line for posting, with three optional prices, an hourly flag,
 * optional counts and description text.
 */
namespace Sydabex.Sync.Models.Post.Agreements;

public sealed class ServiceAgreementItem : PostBase
{
    public int? CoveredAssets { get; set; }
    public decimal? SalePrice { get; set; }
    public decimal? ListPrice { get; set; }
    public decimal? ContractPrice { get; set; }
    public bool HourlyPrice { get; set; }
    public int? NumberOfUnits { get; set; }
    public string? ServiceDescription { get; set; }
}
