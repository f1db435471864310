namespace Sydabex.Database.Interfaces
{
    /// <summary>
    /// Marks a keyless read model that a context maps for raw SQL queries and views.
    /// </summary>
    public interface IQueryView
    {
    }
}
