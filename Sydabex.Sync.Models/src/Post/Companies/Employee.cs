/*
 * Carries an employee's company id and two signatures as raw bytes, plus a version stamp and
 * update time.
 */
using System;
using Sydabex.Core.Entities;

namespace Sydabex.Sync.Models.Post.Companies;

public sealed class Employee : PostBase, IVersionable, IUpdatedOnUtc
{
    public byte[] DataVersion { get; set; }
    public int CompanyId { get; set; }
    public byte[] ClientSignature { get; set; }
    public byte[] VendorSignature { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
}
