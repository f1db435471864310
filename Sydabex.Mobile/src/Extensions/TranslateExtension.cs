using System;
using System.Globalization;
using Sydabex.Localization.Properties;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Extensions
{
    /// <summary>
    /// XAML markup extension that gives the localized text for the resource key in Text, for
    /// example {extensions:Translate Common_Version}. Code calls ProvideValue with no service
    /// provider.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : BindableObject, IMarkupExtension
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            propertyName: "Text",
            returnType: typeof(string),
            declaringType: typeof(TranslateExtension));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string StringFormat { get; set; }

        /// <summary>
        /// Applied to the translated text, e.g. a StringCaseConverter for headers.
        /// </summary>
        public IValueConverter Converter { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
            {
                return string.Empty;
            }

            // The culture App.ChangeCultureInfo chose is used, so text looked up on a worker
            // thread matches the UI; before it is set the thread's UI culture applies.
            var culture = App.CultureInfo ?? CultureInfo.CurrentUICulture;

            // A key the resources do not hold is shown as the key itself.
            var text = Resources.ResourceManager.GetString(Text, culture) ?? Text;

            // StringFormat places the translated text into a pattern, e.g. "/ {0}".
            var value = StringFormat == null ? text : string.Format(StringFormat, text);
            return Converter == null ? value : Converter.Convert(value, typeof(string), null, culture);
        }
    }
}
