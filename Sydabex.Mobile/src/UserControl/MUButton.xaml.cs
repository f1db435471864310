/*
 * Reusable Xamarin.Forms content view that exposes bindable properties for a command, its
 * parameter, display text, label text colour and an automation id. The visual tree comes from the
 * compiled XAML loaded in the constructor. In the code shown, only the automation id is copied
 * onto the inner MULabel element.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.UserControl
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class MUButton : ContentView
  {
    /// <summary>
    /// A bound value only reaches the inner label through this callback, which re-runs the property
    /// setter. SetValue with the unchanged value does not fire the callback again, so this does not
    /// recurse.
    /// </summary>
    public static readonly BindableProperty AutomationStringIdProperty = BindableProperty.Create("AutomationStringId", typeof(string), typeof(MUButton), default(string), BindingMode.OneWay, null,
        (bindable, value, newValue) =>
        {
          var control = (MUButton)bindable;
          control.AutomationStringId = (string)newValue;
        });

    public string AutomationStringId
    {
      get { return (string)GetValue(AutomationStringIdProperty); }
      set
      {
        SetValue(AutomationStringIdProperty, value);
        OnPropertyChanged("AutomationStringId");
        // MULabel is the named XAML element, so it exists only after InitializeComponent has run.
        MULabel.AutomationId = value;
      }
    }

    public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(MUButton), default(ICommand), BindingMode.OneWay);
    public ICommand Command
    {
      get { return (ICommand)GetValue(CommandProperty); }
      set
      {
        SetValue(CommandProperty, value);
      }
    }

    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(MUButton), default(object), BindingMode.OneWay);
    public object CommandParameter
    {
      get { return GetValue(CommandParameterProperty); }
      set
      {
        SetValue(CommandParameterProperty, value);
      }
    }

    public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(object), typeof(MUButton), default(object), BindingMode.OneWay);
    public object Text
    {
      get { return GetValue(TextProperty); }
      set
      {
        SetValue(TextProperty, value);
      }
    }

    /// <summary>
    /// Default text colour, given as an ARGB hex string with full opacity.
    /// </summary>
    public static BindableProperty LabelTextColorProperty = BindableProperty.Create("LabelTextColor", typeof(Xamarin.Forms.Color), typeof(MUButton), Xamarin.Forms.Color.FromHex("#FF31708f"), BindingMode.OneWay);
    public Xamarin.Forms.Color LabelTextColor
    {
      get { return (Xamarin.Forms.Color)GetValue(LabelTextColorProperty); }
      set
      {
        SetValue(LabelTextColorProperty, value);
      }
    }

    public MUButton()
    {
      // Builds the XAML tree and creates MULabel, which the AutomationStringId setter needs.
      InitializeComponent();
    }
  }
}
