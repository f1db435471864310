namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest
{
    /// <summary>
    /// Upload body of a form post: the changed items wrapped in one object.
    /// </summary>
    public sealed class PostModel<T>
    {
        public T Items { get; }

        public PostModel(T items)
        {
            Items = items;
        }
    }
}
