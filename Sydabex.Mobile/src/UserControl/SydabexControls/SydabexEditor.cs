/*
 * Extends the Xamarin.Forms Editor with bindable border settings and an optional character cap.
 * The properties are registered with TControl as the declaring type, so each concrete control
 * passed as TControl gets its own registrations. ManageCharactersCount enforces the cap, but
 * nothing here attaches it to an event; a caller must add it to a TextChanged event for the cap to
 * take effect.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.SydabexControls
{
    public class SydabexEditor<TControl> : Editor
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
        /// A null or 0 value means ManageCharactersCount applies no cap.
        /// </summary>
        public static readonly BindableProperty MaximunCharactersCountProperty =
            BindableProperty.Create(propertyName: "MaximunCharactersCount", returnType: typeof(int?), declaringType: typeof(TControl),
                defaultValue: null, defaultBindingMode: BindingMode.OneWay);

        public int? MaximunCharactersCount
        {
            get => (int?)GetValue(property: MaximunCharactersCountProperty);
            set => SetValue(property: MaximunCharactersCountProperty, value: value);
        }

        /// <summary>
        /// Truncates the sender, which need not be this control, to the cap. For example, with a
        /// cap of 5, "abcdefg" becomes "abcde". The assignment raises TextChanged again, and on
        /// that pass the length equals the cap, so nothing changes.
        /// </summary>
        public void ManageCharactersCount(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            if (!(sender is Editor sydabexEditor))
            {
                return;
            }

            var maxCharactersCount = MaximunCharactersCount;
            if (maxCharactersCount == null || maxCharactersCount == 0)
            {
                return;
            }


            if (sydabexEditor.Text != null && sydabexEditor.Text.Length > maxCharactersCount)
            {
                // Text is known to be non-null here, as the check above skips a null Text.
                sydabexEditor.Text = sydabexEditor.Text.Substring(startIndex: 0, maxCharactersCount.Value);
            }
        }
    }
}
