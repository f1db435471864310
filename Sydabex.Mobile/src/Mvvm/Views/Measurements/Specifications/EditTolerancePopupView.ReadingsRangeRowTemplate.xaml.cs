/*
 * Builds, in code, the view tree for one row of the tolerance popup: a readings pair (minimum ..
 * maximum) with a unit label, an accuracy class entry, and a precision entry followed by "%". The
 * value entries bind to the row's own binding context through Minimum, Maximum, AccuracyClass and
 * Precision. Automation ids, unit text and unit visibility bind instead to the BindingContext of a
 * named element found through the parents' name scopes. parentValues must be filled before
 * LoadDataTemplate runs, because both look-up helpers enumerate it.
 */
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.ViewModels.Behavior;
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.SydabexControls;
using Rg.Plugins.Popup.Pages;
using Sydabex.Mobile.UserControl.Numeric;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements.Specifications {
	public partial class EditTolerancePopupView : PopupPage {
		private sealed partial class ci {
			// The template's parents, innermost first, for name and resource look-ups.
			internal object[] parentValues;

			/// <summary>
			/// Element looked up in the parents' name scopes; its BindingContext supplies
			/// ToleranceType, IsToleranceUom and UnitOfMeasure.
			/// </summary>
			private const string ViewModelReferenceName = "EditTolerancePopupViewModel";

			internal object LoadDataTemplate() {
				var rootGrid = new Grid {
					Margin = new Thickness(15.0, 0.0, 15.0, 0.0)
				};
				// The star column gets whatever width is left after the two fixed 170-unit
				// columns, which hold accuracy class and precision.
				rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(170) });
				rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(170) });

				var readingsGrid = new Grid {
					BackgroundColor = (Color)FindResource("SilverLightColor"),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				Grid.SetColumn(readingsGrid, 0);
				// Minimum and maximum split the leftover width equally, the 15-wide column holds
				// the ".." separator, and the Auto column sizes to the unit label.
				readingsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				readingsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15) });
				readingsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				readingsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

				var minimumEntry = new DecimalNumberEntry();
				Grid.SetColumn(minimumEntry, 0);
				// Each automation id embeds ToleranceType: a value T yields
				// "EditTolerancePopup|TToleranceMinReading", so ids differ per tolerance type.
				minimumEntry.SetBinding(AutomationBinding.AutomationIdProperty,
					new Binding("BindingContext.ToleranceType", stringFormat: "EditTolerancePopup|{0}ToleranceMinReading", source: FindReference(ViewModelReferenceName)));
				minimumEntry.SetValue(SydabexEntry<DecimalNumberEntry>.BorderThicknessProperty, new Thickness(2.0));
				// Shows up to seven decimals and drops trailing zeros, so 1.50 displays as "1.5"
				// and 2 displays as "2".
				minimumEntry.FormatString = "0.#######";
				// The row's Maximum becomes this entry's MaxValue, and Maximum's MinValue is bound
				// to Minimum, so each bound follows the other's current value.
				minimumEntry.SetBinding(DecimalNumberEntry.MaxValueProperty, new Binding("Maximum"));
				minimumEntry.SetBinding(DecimalNumberEntry.ValueProperty, new Binding("Minimum"));
				readingsGrid.Children.Add(minimumEntry);

				var rangeLabel = new Label {
					HorizontalTextAlignment = TextAlignment.Center,
					Style = (Style)FindResource("UnitOfMeasureLabel"),
					Text = "..",
					WidthRequest = 15.0
				};
				Grid.SetColumn(rangeLabel, 1);
				readingsGrid.Children.Add(rangeLabel);

				var maximumEntry = new DecimalNumberEntry();
				Grid.SetColumn(maximumEntry, 2);
				maximumEntry.SetBinding(AutomationBinding.AutomationIdProperty,
					new Binding("BindingContext.ToleranceType", stringFormat: "EditTolerancePopup|{0}ToleranceMaxReading", source: FindReference(ViewModelReferenceName)));
				maximumEntry.SetValue(SydabexEntry<DecimalNumberEntry>.BorderThicknessProperty, new Thickness(2.0));
				maximumEntry.FormatString = "0.#######";
				maximumEntry.SetBinding(DecimalNumberEntry.MinValueProperty, new Binding("Minimum"));
				maximumEntry.SetBinding(DecimalNumberEntry.ValueProperty, new Binding("Maximum"));
				readingsGrid.Children.Add(maximumEntry);

				var unitOfMeasureLabel = new Label();
				Grid.SetColumn(unitOfMeasureLabel, 3);
				// The unit label appears only when the referenced view model's IsToleranceUom is
				// true.
				unitOfMeasureLabel.SetBinding(VisualElement.IsVisibleProperty,
					new Binding("BindingContext.IsToleranceUom", source: FindReference(ViewModelReferenceName)));
				unitOfMeasureLabel.Style = (Style)FindResource("UnitOfMeasureLabel");
				unitOfMeasureLabel.SetBinding(Label.TextProperty,
					new Binding("BindingContext.UnitOfMeasure", source: FindReference(ViewModelReferenceName)));
				readingsGrid.Children.Add(unitOfMeasureLabel);

				rootGrid.Children.Add(readingsGrid);

				var accuracyClassEntry = new Entry();
				Grid.SetColumn(accuracyClassEntry, 1);
				accuracyClassEntry.SetBinding(AutomationBinding.AutomationIdProperty,
					new Binding("BindingContext.ToleranceType", stringFormat: "EditTolerancePopup|{0}AccuracyClassReading", source: FindReference(ViewModelReferenceName)));
				accuracyClassEntry.SetBinding(Entry.TextProperty, new Binding("AccuracyClass"));
				rootGrid.Children.Add(accuracyClassEntry);

				var precisionGrid = new Grid();
				Grid.SetColumn(precisionGrid, 2);
				precisionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				precisionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15) });

				var precisionEntry = new DecimalNumberEntry();
				Grid.SetColumn(precisionEntry, 0);
				precisionEntry.SetBinding(AutomationBinding.AutomationIdProperty,
					new Binding("BindingContext.ToleranceType", stringFormat: "EditTolerancePopup|{0}PrecisionReading", source: FindReference(ViewModelReferenceName)));
				precisionEntry.SetValue(SydabexEntry<DecimalNumberEntry>.BorderThicknessProperty, new Thickness(2.0));
				precisionEntry.FormatString = "0.#######";
				// Matches the fixed 170-unit root column that holds this grid.
				precisionEntry.WidthRequest = 170.0;
				precisionEntry.SetBinding(DecimalNumberEntry.ValueProperty, new Binding("Precision"));
				precisionGrid.Children.Add(precisionEntry);

				var percentLabel = new Label {
					Text = "%"
				};
				Grid.SetColumn(percentLabel, 1);
				precisionGrid.Children.Add(percentLabel);

				rootGrid.Children.Add(precisionGrid);

				return rootGrid;
			}

			/// <summary>
			/// Walks the parents innermost first and returns the first element registered under the
			/// name in a parent's name scope. Parents that are not BindableObjects, or that have no
			/// scope, are skipped. Returns null if no parent has the name.
			/// </summary>
			private object FindReference(string name) {
				foreach (var parent in parentValues) {
					var scope = parent is BindableObject bindable ? NameScope.GetNameScope(bindable) : null;
					var found = scope?.FindByName(name);
					if (found != null)
						return found;
				}
				return null;
			}

			/// <summary>
			/// Checks each parent VisualElement's resource dictionary, innermost first, then falls
			/// back to the application resources, returning null if the key is found nowhere.
			/// Callers cast the result, so each key used above must resolve somewhere.
			/// </summary>
			private object FindResource(string key) {
				foreach (var parent in parentValues) {
					if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
						return value;
				}
				object appValue = null;
				// Application.Current can be null, so the null-conditional check guards the
				// fallback.
				return Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out appValue)
					? appValue
					: null;
			}
		}
	}
}
