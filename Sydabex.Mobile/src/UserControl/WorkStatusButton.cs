/*
 * Button whose bindable AutomationStringId is copied into AutomationId, so the automation id can
 * come from a binding.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl
{
    public class WorkStatusButton : Button
    {
        /// <summary>
        /// Created without a default, so its value starts as null and the callback runs only once a
        /// different value is set.
        /// </summary>
        public static readonly BindableProperty AutomationStringIdProperty =
            BindableProperty.Create(nameof(AutomationStringId), typeof(string), typeof(WorkStatusButton),
                propertyChanged: OnAutomationStringIdChanged);

        public string AutomationStringId
        {
            get => (string)GetValue(AutomationStringIdProperty);
            set => SetValue(AutomationStringIdProperty, value);
        }

        /// <summary>
        /// An element's AutomationId can be set only once, so a later value is ignored.
        /// </summary>
        private static void OnAutomationStringIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (WorkStatusButton)bindable;
            if (button.AutomationId == null)
            {
                button.AutomationId = (string)newValue;
            }
        }
    }
}
