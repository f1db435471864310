/*
 * Abstract base that gives each post model deriving from it an Id and a Conflicted flag.
 */
namespace Sydabex.Sync.Models.Post
{
    public abstract class PostBase
    {
        public int  Id        { get; set; }
        public bool Conflicted{ get; set; }
    }
}
