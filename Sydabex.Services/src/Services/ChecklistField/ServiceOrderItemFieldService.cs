/*
 * Stores a checklist field value only after a validator matched to the field accepts it, then
 * saves the change through the unit of work.
 */
using System.Threading.Tasks;
using Sydabex.Core.Exceptions;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Services.Factories;
using Sydabex.Services.Services.ChecklistField.Interfaces;

namespace Sydabex.Services.Services.ChecklistField
{
    internal sealed class ServiceOrderItemFieldService : IServiceOrderItemFieldService
    {
        private readonly IUnitOfWork _uow;

        public ServiceOrderItemFieldService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        /// <summary>
        /// The value is checked against the field's type and template; a rejected value throws
        /// before anything is saved.
        /// </summary>
        public async Task UpdateOrderItemFieldValueAsync(int serviceOrderItemFieldId, string value)
        {
            var field = await _uow.ServiceOrderItemFieldRepository.FindAsync(serviceOrderItemFieldId);

            // The factory picks a validator by the field's Type and gives it the field's Template,
            // so the same string can pass for one field and fail for another.
            var validationResult = ChecklistFieldValidatorFactory.Create(field.Type).ValidateValue(value, field.Template);

            if (!validationResult.Success)
            {
                throw new BusinessException(validationResult.Error);
            }

            // Changed only after validation succeeds; CompleteAsync then persists it together with
            // any other pending changes in the unit of work.
            field.Value = value;

            await _uow.CompleteAsync();
        }
    }
}
