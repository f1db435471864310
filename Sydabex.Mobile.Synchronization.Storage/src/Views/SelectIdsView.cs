/*
 * Row shape for queries that select a single Id column.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Storage.Views;

public class SelectIdsView : IQueryView
{
    public int Id { get; set; }
}
