/*
 * Query view pairing a WorkStatus enum value with a free-text CustomWorkStatus string.
 */
namespace Sydabex.Data.Views.Companies
{
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Database.Interfaces;

    public sealed class WorkStatusView : IQueryView
    {
        public WorkStatus WorkStatus { get; set; }

        public string CustomWorkStatus { get; set; }
    }
}
