/*
 * Sets one checklist field value on a service order item, given as a string.
 */
using System.Threading.Tasks;

namespace Sydabex.Services.Services.ChecklistField.Interfaces
{
    public interface IServiceOrderItemFieldService
    {
        Task UpdateOrderItemFieldValueAsync(int serviceOrderItemFieldId, string value);
    }
}
