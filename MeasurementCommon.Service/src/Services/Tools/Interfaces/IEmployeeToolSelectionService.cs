/*
 * Declares asynchronous upserts and deletes of employee tool selections. The two
 * UpsertEmployeeToolSelectionAsync overloads differ only in descriptor type, and deletion takes an
 * array of selection ids.
 */
using MeasurementCommon.Service.Descriptors;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Tools.Interfaces
{
    public interface IEmployeeToolSelectionService
    {
        Task UpsertEmployeeToolSelectionAsync(UpsertEmployeeToolSelectionDescriptor descriptor);

        Task UpsertEmployeeToolSelectionAsync(UpsertToolSelectionDescriptor descriptor);

        Task UpsertAuxiliaryToolSelectionsAsync(UpsertAuxiliaryToolSelectionsDescriptor descriptor);

        Task DeleteEmployeeToolSelectionsAsync(int[] employeeToolSelectionIds);
    }
}
