using System;
using System.Globalization;
using System.Reflection;
using Sydabex.Core.DependencyInjection;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm
{
    /// <summary>
    /// Gives a view its view model when the view sets AutoWireViewModel to true. The view model is
    /// found by the reverse of NavigationService's convention: ...Views.X.FooView becomes
    /// ...ViewModels.X.FooViewModel in the view's assembly, resolved from the container.
    /// </summary>
    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutoWireViewModelProperty =
            BindableProperty.CreateAttached("AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), default(bool), propertyChanged: OnAutoWireViewModelChanged);

        public static bool GetAutoWireViewModel(BindableObject bindable)
        {
            return (bool)bindable.GetValue(AutoWireViewModelProperty);
        }

        public static void SetAutoWireViewModel(BindableObject bindable, bool value)
        {
            bindable.SetValue(AutoWireViewModelProperty, value);
        }

        private static void OnAutoWireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bool)newValue)
            {
                return;
            }

            var viewType = bindable.GetType();
            var viewName = viewType.FullName.Replace(".Views.", ".ViewModels.");
            var viewAssemblyName = viewType.GetTypeInfo().Assembly.FullName;
            var viewModelName = string.Format(CultureInfo.InvariantCulture, "{0}Model, {1}", viewName, viewAssemblyName);

            var viewModelType = Type.GetType(viewModelName);
            if (viewModelType == null)
            {
                return;
            }

            bindable.BindingContext = DependencyResolver.Resolve(viewModelType);
        }
    }
}
