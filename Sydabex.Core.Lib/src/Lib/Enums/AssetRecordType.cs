namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of record an Asset row holds.
    /// </summary>
    public enum AssetRecordType
    {
        Asset = 0,
        Master = 1,
        Field = 2,
        MainTainer = 3,
        Tool = 4,
        Product = 5
    }
}
