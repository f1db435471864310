using System;

namespace Sydabex.Core.Entities
{
    /// <summary>
    /// Creation time of the record, in UTC.
    /// </summary>
    public interface ICreatedOnUtc
    {
        DateTime CreatedOnUtc { get; set; }
    }
}
