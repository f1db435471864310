/*
 * Builds a tappable round tick from a font-icon label and a caption label placed side by side.
 * IsChecked, TextColor and CheckedTextColor all call UpdateGlyph, which picks the glyph and both
 * colours. Text calls UpdateText, which hides the caption when it is empty. AutomationStringId is
 * copied into AutomationId the first time it is set.
 */
using System.Windows.Input;
using Sydabex.Mobile.UserControl.FontAwesome;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl
{
    /// <summary>
    /// A round tick box with an optional caption. A tap only runs Command; the bound view model
    /// changes the value that IsChecked shows.
    /// </summary>
    public class CircleCheckbox : ContentView
    {
        /// <summary>
        /// UpdateGlyph swaps these into _glyph.Text; the constructor starts with the unchecked one
        /// to match IsChecked's false default.
        /// </summary>
        private const string CheckedGlyph = "\uf058";
        private const string UncheckedGlyph = "\uf10c";

        /// <summary>
        /// A property-changed callback does not run for the default value, so the constructor must
        /// set the first glyph itself.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CircleCheckbox), false,
                propertyChanged: (bindable, oldValue, newValue) => ((CircleCheckbox)bindable).UpdateGlyph());

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CircleCheckbox));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CircleCheckbox));

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(CircleCheckbox),
                propertyChanged: (bindable, oldValue, newValue) => ((CircleCheckbox)bindable).UpdateText());

        /// <summary>
        /// TextColor colours the caption always and the glyph only while unchecked, which is why it
        /// calls UpdateGlyph rather than UpdateText.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(CircleCheckbox), Color.Default,
                propertyChanged: (bindable, oldValue, newValue) => ((CircleCheckbox)bindable).UpdateGlyph());

        /// <summary>
        /// Left at Color.Default, the checked glyph is drawn in the platform's default colour, not
        /// in TextColor.
        /// </summary>
        public static readonly BindableProperty CheckedTextColorProperty =
            BindableProperty.Create(nameof(CheckedTextColor), typeof(Color), typeof(CircleCheckbox), Color.Default,
                propertyChanged: (bindable, oldValue, newValue) => ((CircleCheckbox)bindable).UpdateGlyph());

        public static readonly BindableProperty AutomationStringIdProperty =
            BindableProperty.Create(nameof(AutomationStringId), typeof(string), typeof(CircleCheckbox),
                propertyChanged: OnAutomationStringIdChanged);

        private readonly FALabel _glyph;
        private readonly Label _text;

        public CircleCheckbox()
        {
            _glyph = new FALabel { VerticalTextAlignment = TextAlignment.Center, Text = UncheckedGlyph };
            // An invisible StackLayout child takes no space, so an empty caption leaves only the
            // glyph.
            _text = new Label { VerticalTextAlignment = TextAlignment.Center, IsVisible = false };

            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, args) =>
            {
                // With no Command, or when CanExecute returns false, a tap does nothing.
                if (Command != null && Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            };
            // The recognizer is on the whole view, so a tap on the caption counts as well as a tap
            // on the glyph.
            GestureRecognizers.Add(tap);

            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { _glyph, _text }
            };
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        /// <summary>
        /// The tick's colour while checked; unchecked it takes TextColor.
        /// </summary>
        public Color CheckedTextColor
        {
            get => (Color)GetValue(CheckedTextColorProperty);
            set => SetValue(CheckedTextColorProperty, value);
        }

        public string AutomationStringId
        {
            get => (string)GetValue(AutomationStringIdProperty);
            set => SetValue(AutomationStringIdProperty, value);
        }

        private void UpdateGlyph()
        {
            _glyph.Text = IsChecked ? CheckedGlyph : UncheckedGlyph;
            // With IsChecked true, CheckedTextColor green and TextColor grey, the glyph is green
            // and the caption stays grey.
            _glyph.TextColor = IsChecked ? CheckedTextColor : TextColor;
            // The caption colour is set here, not in UpdateText, because TextColor changes only
            // reach UpdateGlyph.
            _text.TextColor = TextColor;
        }

        private void UpdateText()
        {
            _text.Text = Text;
            _text.IsVisible = !string.IsNullOrEmpty(Text);
        }

        private static void OnAutomationStringIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var checkbox = (CircleCheckbox)bindable;
            // An element's AutomationId can be set only once.
            if (checkbox.AutomationId == null)
            {
                // Only the first value reaches AutomationId; later AutomationStringId changes are
                // stored on the property but not applied.
                checkbox.AutomationId = (string)newValue;
            }
        }
    }
}
