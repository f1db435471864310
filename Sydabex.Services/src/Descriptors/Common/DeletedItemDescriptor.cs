/*
 * Records one deleted entity as a name and id pair; IDeletedItemService.AddDeletedItemsAsync takes
 * a list of these.
 */
namespace Sydabex.Services.Descriptors.Common
{
    public class DeletedItemDescriptor
    {
        public DeletedItemDescriptor(string entityName, int entityId)
        {
            EntityName = entityName;
            EntityId = entityId;
        }
        public string EntityName { get; set; }

        public int EntityId { get; set; }
    }
}
