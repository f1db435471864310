/*
 * Pairs a DataTemplate with a Type and a flag marking it as default.
 */
using System;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl
{
    public interface IDataTemplateWrapper
    {
        bool IsDefault { get; set; }

        DataTemplate WrappedTemplate { get; set; }

        Type Type { get; }
    }
}
