/*
 * XAML markup extension that loads an embedded image resource named by this assembly's name, a dot
 * and Source, so Source Images.logo.png is looked up under the assembly name prefix; a null Source
 * gives null.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Extensions 
{
    [ContentProperty("Source")]
    public class ImageResourceExtension : IMarkupExtension
    {
        static string AssemblyName
        {
            get { return typeof (ImageResourceExtension).GetTypeInfo().Assembly.GetName().Name; }
        }

        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
            {
                return null;
            }

            return ImageSource.FromResource(AssemblyName + "." + Source);
        }
    }
}
