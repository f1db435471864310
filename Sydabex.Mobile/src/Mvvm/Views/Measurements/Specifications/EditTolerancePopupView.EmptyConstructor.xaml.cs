/*
 * Declares a compiled-XAML popup page as part of a partial class, with an empty parameterless
 * constructor.
 */
using Rg.Plugins.Popup.Pages;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EditTolerancePopupView : PopupPage
	{
		/// <summary>
		/// Besides the implicit PopupPage base constructor call, construction runs no statements
		/// here.
		/// </summary>
		public EditTolerancePopupView()
		{
		}
	}
}
