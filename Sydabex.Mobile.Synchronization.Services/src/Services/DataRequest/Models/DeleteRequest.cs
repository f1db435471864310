/*
 * Carries an array of integer ids, stored as given, behind a get-only property.
 */
namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models
{
    public sealed class DeleteRequest
    {
        public int[] Ids { get; }

        public DeleteRequest(int[] ids)
        {
            Ids = ids;
        }
    }
}
