using System.Globalization;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Mobile.Enums;
using Sydabex.Services.Services.ChecklistField.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.Measurements
{
    /// <summary>
    /// One custom field of a checklist task. Value is the stored text; the typed properties read
    /// and write it.
    /// </summary>
    public class ServiceOrderItemFieldModel : BaseModel
    {
        #region Properties

        public int OrderItemFieldId { get; set; }

        public string Name { get; set; }

        public ServiceOrderItemFieldType Type { get; set; }

        /// <summary>
        /// The pattern given in the task name; for a list field the choices, separated by '|'.
        /// </summary>
        public string Template { get; set; }

        public int? Width { get; set; }

        private string _value;
        public string Value
        {
            get => _value;
            set
            {
                if (value == _value)
                    return;

                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public bool BooleanValue
        {
            get => bool.TryParse(Value, out var result) && result;
            set
            {
                Value = value.ToString();
                OnPropertyChanged(nameof(BooleanValue));
            }
        }

        public string DateValue
        {
            get => Value;
            set
            {
                Value = value;
                OnPropertyChanged(nameof(DateValue));
            }
        }

        public string DateTimeValue
        {
            get => Value;
            set
            {
                Value = value;
                OnPropertyChanged(nameof(DateTimeValue));
            }
        }

        public string[] DropdownValues =>
            Type == ServiceOrderItemFieldType.List && !string.IsNullOrWhiteSpace(Template) ? Template.Split('|') : null;

        private bool _isError;
        public bool IsError
        {
            get => _isError;
            set
            {
                if (value == _isError)
                    return;

                _isError = value;
                OnPropertyChanged(nameof(IsError));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Saves Value; a number field whose text is not a number is marked as an error and not saved.
        /// </summary>
        public async Task UpdateServiceOrderItemFieldAsync()
        {
            IsError = !string.IsNullOrWhiteSpace(Value)
                      && (Type == ServiceOrderItemFieldType.Double && !double.TryParse(Value, NumberStyles.Float, CultureInfo.CurrentCulture, out _)
                          || Type == ServiceOrderItemFieldType.Int && !int.TryParse(Value, NumberStyles.Integer, CultureInfo.CurrentCulture, out _));
            if (IsError)
                return;

            await DependencyResolver.Resolve<IServiceOrderItemFieldService>().UpdateOrderItemFieldValueAsync(OrderItemFieldId, Value);
        }

        #endregion
    }
}
