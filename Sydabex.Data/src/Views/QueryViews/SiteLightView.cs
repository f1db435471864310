/*
 * Lightweight site row: id, name, a selection flag, and four independent boolean role flags, so
 * one site may hold several roles at once.
 */
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.QueryViews
{
    public sealed class SiteLightView
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool Selected { get; set; }

        public bool IsScienceFacility { get; set; }

        public bool IsServiceCenter { get; set; }

        public bool IsInventoryStorage { get; set; }

        public bool IsProduction { get; set; }
    }
}
