/*
 * Picks the cell layout for a service-order field from its view model's field type. The
 * constructor creates one DataTemplate per layout, and TemplateFor hands back those shared
 * instances instead of building new ones per item. Items that are not field view models get null,
 * and a view model without a model gets the label layout.
 */
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;

using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.ServiceOrderItemField
{
    /// <summary>
    /// Int fields reuse the ServiceOrderItemFieldDouble view, through their own template instance.
    /// </summary>
    public class ServiceOrderItemFieldTemplateSelector : TemplateSelector
    {
        readonly DataTemplate _doubleDataTemplate;
        readonly DataTemplate _intDataTemplate;
        readonly DataTemplate _stringDataTemplate;
        readonly DataTemplate _booleanDataTemplate;
        readonly DataTemplate _dateDataTemplate;
        readonly DataTemplate _dropdownDataTemplate;
        readonly DataTemplate _dateTimeDataTemplate;
        readonly DataTemplate _labelDataTemplate;
        public ServiceOrderItemFieldTemplateSelector()
        {
            _doubleDataTemplate = new DataTemplate(typeof(ServiceOrderItemFieldDouble));
            _stringDataTemplate = new DataTemplate(typeof(ServiceOrderItemFieldString));
            _booleanDataTemplate = new DataTemplate(typeof(ServiceOrderItemFieldBoolean));
            _dateDataTemplate = new DataTemplate(typeof(ServiceOrderItemFieldDate));
            _dropdownDataTemplate = new DataTemplate(typeof(ServiceOrderItemFieldList));
            _dateTimeDataTemplate = new DataTemplate(typeof(ServiceOrderItemFieldDateTime));
            _intDataTemplate = new DataTemplate(typeof(ServiceOrderItemFieldDouble));
            _labelDataTemplate = new DataTemplate(typeof(ServiceOrderItemFieldLabel));
        }

        /// <summary>
        /// Returns null for non-field items, the label template when Model is null, and otherwise
        /// the template for Model.Type.
        /// </summary>
        public DataTemplate TemplateFor(object item)
        {
            // The pattern match both filters out foreign items and binds vm for the checks below.
            if (!(item is ServiceOrderItemFieldViewModel vm))
                return null;

            // Checked before the switch so that reading Model.Type cannot fail on a missing model.
            if (vm.Model == null)
            {
                return _labelDataTemplate;
            }
            switch(vm.Model.Type)
            {
                case Enums.ServiceOrderItemFieldType.Boolean:
                    return _booleanDataTemplate;

                case Enums.ServiceOrderItemFieldType.Date:
                    return _dateDataTemplate;

                case Enums.ServiceOrderItemFieldType.DateTime:
                    return _dateTimeDataTemplate;

                case Enums.ServiceOrderItemFieldType.Double:
                    return _doubleDataTemplate;

                case Enums.ServiceOrderItemFieldType.Int:
                    return _intDataTemplate;

                case Enums.ServiceOrderItemFieldType.List:
                    return _dropdownDataTemplate;

                case Enums.ServiceOrderItemFieldType.String:
                    return _stringDataTemplate;

                case Enums.ServiceOrderItemFieldType.Label:
                    return _labelDataTemplate;

                default:
                    // Any enum value without a case, including an undefined numeric value, stops
                    // here rather than rendering a blank cell.
                    throw new ArgumentOutOfRangeException(vm.Model.Type.ToString());

            }
        }
    }
}
