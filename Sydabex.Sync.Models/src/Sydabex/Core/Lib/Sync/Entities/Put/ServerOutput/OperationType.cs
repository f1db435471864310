/*
 * Outcome codes; None is zero, so an unset value reads None.
 */
namespace Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;

public enum OperationType
{
    None = 0,
    Inserted = 1,
    DuplicateFound = 2,
    Merged = 3
}
