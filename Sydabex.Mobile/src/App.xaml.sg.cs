/*
 * Loads the App class's XAML markup at runtime and applies it to this instance.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms.Xaml;


namespace Sydabex.Mobile
{
	public partial class App : global::Xamarin.Forms.Application
	{
		
	void __InitComponentRuntime()
	{
		// typeof fixes the markup source to App's, even when called from a subclass.
		global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::Sydabex.Mobile.App));
	}
	}
}

#pragma warning restore 1591
