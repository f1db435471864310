/*
 * Pairs a Xamarin.Forms DataTemplate with the type argument T, exposed as Type, along with an
 * IsDefault flag. The template and the flag are both stored as bindable properties. Because
 * WrappedTemplate is the content property, XAML can nest a DataTemplate directly inside the
 * wrapper element.
 */
using System;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl
{
    [ContentProperty(nameof(WrappedTemplate))]
    public class DataTemplateWrapper<T> : BindableObject, IDataTemplateWrapper
    {
        private static readonly BindableProperty WrappedTemplateProperty =
            BindableProperty.Create(nameof(WrappedTemplate), typeof(DataTemplate), typeof(DataTemplateWrapper<T>));

        public bool IsDefault
        {
            get { return (bool) GetValue(IsDefaultProperty); }
            set { SetValue(IsDefaultProperty, value); }
        }

        private static readonly BindableProperty IsDefaultProperty =
            BindableProperty.Create(nameof(IsDefault), typeof(bool), typeof(DataTemplateWrapper<T>));

        public DataTemplate WrappedTemplate
        {
            get { return (DataTemplate) GetValue(WrappedTemplateProperty); }
            set { SetValue(WrappedTemplateProperty, value); }
        }

        public Type Type => typeof(T);
    }
}
