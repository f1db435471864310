/*
 * Row shape for queries that return a single TableName column.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Storage.Views;

public class TableNamesWithUniqueIndexView : IQueryView
{
    public string TableName { get; set; }
}
