/*
 * Adds an attached string property whose change handler copies its value into an Element's
 * AutomationId for automated tests, but only while that element has no AutomationId yet. A value
 * without '|' is copied as is, a value ending in a blank part after one '|' is ignored, and any
 * other piped value is copied whole.
 */
using FFImageLoading;
using FFImageLoading.Forms;
using Sydabex.Core.Extensions;
using Xamarin.Forms;

// NOTE: for Black Box automated testing use cases.
namespace Sydabex.Mobile
{
    public static class AutomationBinding
    {
        public static readonly BindableProperty AutomationIdProperty =
            BindableProperty.CreateAttached("AutomationIdProperty", typeof(string), typeof(AutomationBinding), string.Empty,
            propertyChanged: OnAutomationIdChanged);

        public static string GetAutomationId(BindableObject target)
        {
            return (string)target.GetValue(AutomationIdProperty);
        }

        public static void SetAutomationId(BindableObject target, string value)
        {
            target.SetValue(AutomationIdProperty, value);
        }

        private static void OnAutomationIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Non-Element targets are ignored, and an id that is already set is never overwritten.
            if (!(bindable is Element element) || element.AutomationId != null)
            {
                return;
            }

            if (newValue == null)
            {
                return;
            }

            var idString = newValue.ToString();
            var idParts = idString.Split(new[] { '|' });

            if (idParts.HasNoData())
            {
                return;
            }

            // For example, "Login" sets "Login", "Login|" and "Login| " leave the id unset, and
            // "Login|Btn" sets "Login|Btn" rather than a single part.
            if (idParts.Length == 1)
                element.AutomationId = idParts[0];
            else if (idParts.Length == 2 && string.IsNullOrWhiteSpace(idParts[1]))
            {
                //DO NOT REPLACE THE EXISTING AUTO ID: USED FOR ELEMENTS WITH DYNAMIC IDs
                return;
            }
            else
                element.AutomationId = idString;
        }
    }
}
