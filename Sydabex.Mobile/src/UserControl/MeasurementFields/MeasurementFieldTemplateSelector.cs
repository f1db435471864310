/*
 * Chooses which view control renders a measurement field, based on the custom field type of the
 * view model's model. The seven templates are built once in the constructor and reused, so every
 * field of one type gets the same DataTemplate instance. Both numeric types share one template.
 * Items that are not measurement field view models get null, and an unhandled field type throws.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using System;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.MeasurementFields
{
    public sealed class MeasurementFieldTemplateSelector : TemplateSelector
    {
        private readonly DataTemplate _doubleDataTemplate;
        private readonly DataTemplate _textAreaDataTemplate;
        private readonly DataTemplate _stringDataTemplate;
        private readonly DataTemplate _booleanDataTemplate;
        private readonly DataTemplate _dateDataTemplate;
        private readonly DataTemplate _dropdownDataTemplate;
        private readonly DataTemplate _labelDataTemplate;

        /// <summary>
        /// Each template wraps a control type and is built eagerly, so later lookups never
        /// allocate.
        /// </summary>
        public MeasurementFieldTemplateSelector()
        {
            _doubleDataTemplate = new DataTemplate(typeof(MeasurementFieldDouble));
            _textAreaDataTemplate = new DataTemplate(typeof(MeasurementFieldTextArea));
            _stringDataTemplate = new DataTemplate(typeof(MeasurementFieldString));
            _booleanDataTemplate = new DataTemplate(typeof(MeasurementFieldBoolean));
            _dateDataTemplate = new DataTemplate(typeof(MeasurementFieldDate));
            _dropdownDataTemplate = new DataTemplate(typeof(MeasurementFieldDropdown));
            _labelDataTemplate = new DataTemplate(typeof(MeasurementFieldLabel));
        }

        public DataTemplate TemplateFor(object item)
        {
            // A null item fails this pattern test too, so it yields null instead of throwing.
            if (!(item is MeasurementFieldViewModel vm))
            {
                return null;
            }

            switch (vm.Model.Type)
            {
                // Whole and decimal fields both use the double control.
                case CustomFieldType.NumericWhole:
                case CustomFieldType.NumericDecimal:
                    return _doubleDataTemplate;

                case CustomFieldType.Text:
                    return _stringDataTemplate;

                case CustomFieldType.Checkbox:
                    return _booleanDataTemplate;

                case CustomFieldType.Date:
                    return _dateDataTemplate;

                case CustomFieldType.MultipleChoice:
                    return _dropdownDataTemplate;

                case CustomFieldType.TextArea:
                    return _textAreaDataTemplate;

                case CustomFieldType.Label:
                    return _labelDataTemplate;

                // A CustomFieldType value with no case here throws, with the value's name as the
                // message.
                default:
                    throw new NotImplementedException(vm.Model.Type.ToString());
            }
        }
    }
}
