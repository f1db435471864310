/*
 * Carries vendor notes and a tag for an asset, plus a version stamp and update time.
 */
using System;
using Sydabex.Core.Entities;

namespace Sydabex.Sync.Models.Post.Assets;

public sealed class AssetVendor : PostBase, IVersionable, IUpdatedOnUtc
{
    public string? VendorNotes { get; set; }
    public string? VendorTag { get; set; }
    public byte[] DataVersion { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
}
