using System;

namespace Sydabex.Core.Entities
{
    /// <summary>
    /// Time of the last change of the record, in UTC.
    /// </summary>
    public interface IUpdatedOnUtc
    {
        DateTime UpdatedOnUtc { get; set; }
    }
}
