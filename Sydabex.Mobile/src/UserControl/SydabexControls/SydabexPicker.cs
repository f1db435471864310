/*
 * Extends the Xamarin.Forms Picker with two bindable styling values: HasBorder, which defaults to
 * true, and BorderThickness, which defaults to 2 on each side. Both are one-way by default. Unlike
 * the generic entry and editor bases, they are registered under SydabexPicker itself. Nothing in
 * this class reads them; they only hold values for other code to use.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.SydabexControls
{
    public class SydabexPicker : Picker
    {
        public static readonly BindableProperty HasBorderProperty =
            BindableProperty.Create(propertyName: "HasBorder", returnType: typeof(bool), declaringType: typeof(SydabexPicker),
                defaultValue: true, defaultBindingMode: BindingMode.OneWay);

        public bool HasBorder
        {
            get => (bool)GetValue(property: HasBorderProperty);
            set => SetValue(property: HasBorderProperty, value: value);
        }

        public static readonly BindableProperty BorderThicknessProperty =
            BindableProperty.Create(propertyName: "BorderThickness", returnType: typeof(Thickness),
                declaringType: typeof(SydabexPicker),
                defaultValue: new Thickness { Top = 2, Left = 2, Bottom = 2, Right = 2 }, defaultBindingMode: BindingMode.OneWay);

        public Thickness BorderThickness
        {
            get => (Thickness)GetValue(property: BorderThicknessProperty);
            set => SetValue(property: BorderThicknessProperty, value: value);
        }
    }
}
