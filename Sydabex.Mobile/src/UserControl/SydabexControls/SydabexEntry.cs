/*
 * Abstract Entry base that adds bindable border settings and an optional character cap. The
 * properties are registered under TControl as the declaring type, so each concrete control gets
 * its own registrations. OnTextChanged trims the sender's text to MaximumCharactersCount. Nothing
 * in this class attaches it to an event, and derived classes may override it.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.SydabexControls
{
    public abstract class SydabexEntry<TControl> : Entry
    {
        public static readonly BindableProperty HasBorderProperty =
            BindableProperty.Create(propertyName: "HasBorder", returnType: typeof(bool), declaringType: typeof(TControl),
                defaultValue: true, defaultBindingMode: BindingMode.OneWay);

        public bool HasBorder
        {
            get => (bool)GetValue(property: HasBorderProperty);
            set => SetValue(property: HasBorderProperty, value: value);
        }

        /// <summary>
        /// Defaults to 2 on each side.
        /// </summary>
        public static readonly BindableProperty BorderThicknessProperty =
            BindableProperty.Create(propertyName: "BorderThickness", returnType: typeof(Thickness),
                declaringType: typeof(TControl),
                defaultValue: new Thickness { Top = 2, Left = 2, Bottom = 2, Right = 2 }, defaultBindingMode: BindingMode.OneWay);

        public Thickness BorderThickness
        {
            get => (Thickness)GetValue(property: BorderThicknessProperty);
            set => SetValue(property: BorderThicknessProperty, value: value);
        }

        /// <summary>
        /// A null or 0 value disables the cap in OnTextChanged.
        /// </summary>
        public static readonly BindableProperty MaximumCharactersCountProperty =
            BindableProperty.Create(propertyName: "MaximumCharactersCount", returnType: typeof(int?),
                declaringType: typeof(TControl),
                defaultValue: null, defaultBindingMode: BindingMode.OneWay);

        public int? MaximumCharactersCount
        {
            get => (int?)GetValue(property: MaximumCharactersCountProperty);
            set => SetValue(property: MaximumCharactersCountProperty, value: value);
        }

        protected virtual void OnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            if (!(sender is Entry sydabexEntry))
            {
                return;
            }

            var maxCharactersCount = MaximumCharactersCount;
            if (maxCharactersCount == null || maxCharactersCount == 0)
            {
                return;
            }


            // For example, with a cap of 3, "12345" becomes "123". The assignment raises
            // TextChanged again; if this handler is attached, it then finds the length equal to
            // the cap and stops.
            if (sydabexEntry.Text != null && sydabexEntry.Text.Length > maxCharactersCount)
            {
                sydabexEntry.Text = sydabexEntry.Text.Substring(startIndex: 0, maxCharactersCount.Value);
            }
        }
    }
}
