/*
 * Row shape for counts of locally created and modified records awaiting synchronization.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Storage.Views;

public class UnsynchronizedWorkView : IQueryView
{
    public int ModifiedCount { get; set; }

    public int CreatedCount { get; set; }

    public bool IsUnsynchronizedWorkPresent()
    {
        // True when either count is positive; zero or negative counts mean no work.
        return ModifiedCount > 0 || CreatedCount > 0;
    }
}
