/*
 * Records a batch of deleted entities, each given as a DeletedItemDescriptor name and id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Services.Descriptors.Common;

namespace Sydabex.Services.Services.Commons.Interfaces
{
    public interface IDeletedItemService
    {
        Task AddDeletedItemsAsync(List<DeletedItemDescriptor> deletedItemDescriptors);
    }
}
