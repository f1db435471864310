/*
 * Code-behind for the order items list page, which filters the asset list of its
 * OrderItemsListViewModel binding context by serial number and builds label templates for asset
 * display elements. Tapping the serial number label reruns its text-changed handler with the
 * current text, and each filtering pass ends by re-sorting the view model's asset list. A
 * delete-asset message closes the top modal page, and styling values come from page resources
 * before application resources.
 */
using System;
using System.Linq;
using Sydabex.Mobile.Mvvm.Views.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.Responsibilities;
using Sydabex.Mobile.Mvvm.Views.OrderItemDetail;
using Sydabex.Mobile.Diagnostic;
using Xamarin.Forms;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems.Detail;
using Sydabex.Mobile.Mvvm.Views.Responsibilities;
using Sydabex.Mobile.Mvvm.ViewModels.Assets;
using Sydabex.Mobile.Mvvm.Views.Assets.InspectionActions;
using Xamarin.Forms.Xaml;
using Sydabex.Mobile.Mvvm.Views.Services;
using Sydabex.Mobile.Mvvm.ViewModels.Assets.Measurements;
using Sydabex.Mobile.Shared;

namespace Sydabex.Mobile.Mvvm.Views.OrderItems
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OrderItemsListView : ContentPage
	{
		public OrderItemsListView()
		{
			// The subscription is made before InitializeComponent, so a delete message with a
			// positive asset id pops the modal page, while ids of zero or below are ignored.
			MessagingCenter.Subscribe<DeleteAssetViewModel, int>(this, MessagingCenterKeys.DELETE_ASSET_ACTION, async (sender, assetId) =>
			{
				if (assetId > 0)
				{
					await Navigation.PopModalAsync();
				}
			});

			InitializeComponent();

			// The pending count is shown only when it is above zero, otherwise the label is blank.
			lblPendingCount.Text = OrderItemsListViewModel.assetsPendingCount() > 0 ? OrderItemsListViewModel.assetsPendingCount().ToString() : "";


			if (serialNumberLbl != null)
			{
				serialNumberLbl.GestureRecognizers.Add(new TapGestureRecognizer((v) => {
					// Old and new text are both the current text, so a non-empty label reaches
					// FilterByKeywordAssets in the handler, and an empty one runs no filter but is
					// still re-sorted.
					serialNumberLbl_TextChanged("", new TextChangedEventArgs(serialNumberLbl.Text, serialNumberLbl.Text));
				}));
			}

			if (mfrLbl != null)
			{
				mfrLbl.Focused += mfrLbl_Focused;
				mfrLbl.Unfocused += mfrLbl_Unfocused;
				mfrLbl.GestureRecognizers.Add(new TapGestureRecognizer((v) => {
					mfrLbl_TextChanged("", new TextChangedEventArgs(mfrLbl.Text, mfrLbl.Text));
				}));
			}
		}

		void serialNumberLbl_TextChanged(object sender, TextChangedEventArgs e)
		{
			var vm = this.BindingContext as OrderItemsListViewModel;

			if (vm != null)
			{
				string filter = string.Empty;

				// When the label still shows its prompt text, the view model gets an empty serial
				// number filter instead of that text.
				if (serialNumberLbl.Text.ToLower().Contains("filter serial number by"))
				{
					filter = String.Empty;
				}
				else
				{
					filter = e.NewTextValue;
				}
				vm.SerialNumber = filter;

				// Both texts are non-empty and the old one is longer, as when a character is
				// deleted from "AB12" to "AB1", so FilterAssets runs.
				if ((!string.IsNullOrEmpty(e.OldTextValue) && !string.IsNullOrEmpty(e.NewTextValue))
					&& ((e.OldTextValue.Length > e.NewTextValue.Length) || (e.OldTextValue.Length - 1 == e.NewTextValue.Length)))
				{
					vm.FilterAssets();
				}
				else if ((!string.IsNullOrEmpty(e.OldTextValue) && string.IsNullOrEmpty(e.NewTextValue))
					|| (string.IsNullOrEmpty(e.OldTextValue) && !string.IsNullOrEmpty(e.NewTextValue))
					|| (!string.IsNullOrEmpty(e.OldTextValue) && !string.IsNullOrEmpty(e.NewTextValue))
					|| ((e.OldTextValue?.Length ?? 0) + 1 == (e.NewTextValue?.Length ?? 0)))
				{
					vm.FilterByKeywordAssets();
				}

				// Newest scheduled date comes first and SortingIndicator breaks ties within the
				// same day.
				vm.AssetList = vm.AssetList.OrderByDescending(x => x.ScheduledSortingDate.Date).ThenBy(x => x.Asset.SortingIndicator).ToList();
			}
		}

		void mfrLbl_Focused(object sender, FocusEventArgs e)
		{
		}

		void mfrLbl_Unfocused(object sender, FocusEventArgs e)
		{
		}

		void mfrLbl_TextChanged(object sender, TextChangedEventArgs e)
		{
		}

		/// <summary>
		/// Each label takes its text from the item's Value, and its automation id, colour and font
		/// from converters that combine the item's Key with properties of the view cell's binding
		/// context.
		/// </summary>
		DataTemplate CreateDisplayElementTemplate(ViewCell viewCell)
		{
			return new DataTemplate(() =>
			{
				var label = new Label();

				label.SetBinding(Label.TextProperty, new Binding("Value", converter: (IValueConverter)FindStaticResource("StringEmptyConverter")));

				label.SetBinding(Element.AutomationIdProperty, new MultiBinding
				{
					Converter = (IMultiValueConverter)FindStaticResource("ValuesToAutomationIdConverter"),
					Bindings =
					{
						new Binding("BindingContext.SerialNumber", source: viewCell),
						new Binding("Key")
					}
				});

				label.SetBinding(Label.TextColorProperty, new MultiBinding
				{
					Converter = (IMultiValueConverter)FindStaticResource("AssetDisplayElementToTextColorConverter"),
					Bindings =
					{
						new Binding("BindingContext.DisplayAssetPriorityValues", source: viewCell),
						new Binding("Key")
					}
				});

				label.SetBinding(Label.FontAttributesProperty, new MultiBinding
				{
					Converter = (IMultiValueConverter)FindStaticResource("AssetDisplayElementToFontAttributeConverter"),
					Bindings =
					{
						new Binding("BindingContext.DisplayAssetPriorityValues", source: viewCell),
						new Binding("Key")
					}
				});

				return label;
			});
		}

		/// <summary>
		/// Page resources are checked first, and the lookup falls back to the application
		/// resources, giving null when there is no current application.
		/// </summary>
		object FindStaticResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value;
			}
			return Application.Current?.Resources[key];
		}
	}
}
