namespace Sydabex.Core.Entities
{
    /// <summary>
    /// Entity that records why the system last changed it.
    /// </summary>
    public interface IChangeReason
    {
        string LastSystemChangeReason { get; set; }
    }
}
