/*
 * Configures a SignaturePad.Forms signature view and exposes each finished stroke as a bindable
 * command. The constructor sets a localized caption, hides the signature prompt, blanks the clear
 * label's text, aligns the background image and signature line to the bottom, and subscribes to
 * the canvas's StrokeCompleted event. From then on, each completed stroke runs OnStrokeCompleted.
 */
using System;
using System.Windows.Input;
using Sydabex.Localization.Properties;
using SignaturePad.Forms;
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.SydabexControls
{
    public sealed class SydabexSign : SignaturePadView
    {
        /// <summary>
        /// One-way by default. While it is null, completed strokes trigger nothing.
        /// </summary>
        public static readonly BindableProperty OnStrokeCompletedProperty =
            BindableProperty.Create(propertyName: nameof(OnStrokeCompleted), returnType: typeof(ICommand),
                declaringType: typeof(SydabexSign),
                defaultValue: null, defaultBindingMode: BindingMode.OneWay);

        public ICommand OnStrokeCompleted
        {
            get => (ICommand)GetValue(OnStrokeCompletedProperty);
            set => SetValue(OnStrokeCompletedProperty, value);
        }

        public SydabexSign()
        {
            CaptionText = Sydabex.Localization.Properties.Resources.ServiceOrder_Signature_PleaseSignHere_Hint;

            SignaturePrompt.IsVisible = false;
            // Only the label's text is emptied; its visibility is left unchanged here.
            ClearLabel.Text = string.Empty;
            BackgroundImageAspect = Aspect.AspectFit;
            BackgroundImageView.VerticalOptions = LayoutOptions.End;
            // This subscription is the only link between drawing on the canvas and the
            // OnStrokeCompleted command.
            SignaturePadCanvas.StrokeCompleted += SignaturePadCanvasOnStrokeCompleted;
            SignatureLine.VerticalOptions = new LayoutOptions(LayoutAlignment.End, expands: true);
        }

        private void SignaturePadCanvasOnStrokeCompleted(object sender, EventArgs eventArgs)
        {
            // Passes the control itself as the command parameter. CanExecute is not consulted, and
            // a null command is skipped.
            OnStrokeCompleted?.Execute(this);
        }
    }
}
