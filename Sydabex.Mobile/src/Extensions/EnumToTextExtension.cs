/*
 * XAML markup extension that returns Element, passed through Converter when one is set. Element is
 * a bindable property and also the content property, so it can be written as element content.
 */
using System;
using System.Globalization;
using Sydabex.Mobile.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Extensions 
{
    [ContentProperty("Element")]
    public class EnumToTextExtension : BindableObject, IMarkupExtension
    {
        public static readonly BindableProperty ElementProperty = BindableProperty.Create(
            propertyName: "Element",
            returnType: typeof(object),
            declaringType: typeof(EnumToTextExtension));

        public object Element
        {
            get { return GetValue(ElementProperty); }
            set { SetValue(ElementProperty, value); }
        }

        public string Param { get; set; }

        public string StringFormat { get; set; }

        public IValueConverter Converter { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Element == null)
            {
                return null;
            }

            if (Converter == null)
            {
                return Element;
            }

            // The result is computed when ProvideValue runs, from Element's value at that moment.
            // The converter is asked for target type string, with no parameter and the invariant
            // culture.
            return Converter.Convert(Element, typeof(string), null, CultureInfo.InvariantCulture);
        }
    }
}
