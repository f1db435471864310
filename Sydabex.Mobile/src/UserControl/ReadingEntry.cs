/*
 * A content view whose compiled XAML content is built in the constructor, and which exposes four
 * bindable properties: whether a border is shown, the border thickness, an optional character
 * limit, and a parent context object. Each CLR property reads and writes through GetValue and
 * SetValue on its static BindableProperty, so bindings and direct assignments share one stored
 * value.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SimpleInjector;

namespace Sydabex.Mobile.UserControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReadingEntry : ContentView
	{
        /// <summary>
        /// Defaults to true, so a border is on unless a binding or setter turns it off.
        /// </summary>
        public static readonly BindableProperty HasBorderProperty =
            BindableProperty.Create("HasBorder", returnType: typeof(bool), declaringType: typeof(ReadingEntry),
                defaultValue: true);

        /// <summary>
        /// The single-value Thickness of 0.5 applies the same width to all four sides.
        /// </summary>
        public static readonly BindableProperty BorderThicknessProperty =
            BindableProperty.Create("BorderThickness", returnType: typeof(Thickness), declaringType: typeof(ReadingEntry),
            defaultValue: new Thickness(0.5));

        /// <summary>
        /// Nullable with a null default, so an unset limit stays distinct from every number, zero
        /// included.
        /// </summary>
        public static readonly BindableProperty MaximumCharactersCountProperty =
            BindableProperty.Create("MaximumCharactersCount", returnType: typeof(int?), declaringType: typeof(ReadingEntry),
                defaultValue: null);

        /// <summary>
        /// Registers OnParentContextPropertyChanged to run when the stored value changes.
        /// </summary>
        public static readonly BindableProperty ParentContextProperty = 
            BindableProperty.Create("ParentContext", returnType: typeof(object), declaringType: typeof(ReadingEntry),
                defaultValue: null, propertyChanged: OnParentContextPropertyChanged);

        public object ParentContext
        {
            get { return GetValue(ParentContextProperty); }

            set { SetValue(ParentContextProperty, value); }
        }

        static private void OnParentContextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Null values and values equal by reference to the old one are skipped; any other
            // value is assigned again through the ParentContext setter.
            if (newValue != oldValue && newValue != null)
            {
                var readingEntry = bindable as ReadingEntry;
                readingEntry.ParentContext = newValue;
            }
        }

        public Thickness BorderThickness
        {
            get => (Thickness)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }

        public bool HasBorder
        {
            get => (bool)GetValue(HasBorderProperty);
            set => SetValue(HasBorderProperty, value);
        }

        public int? MaximumCharactersCount
        {
            get => (int?)GetValue(MaximumCharactersCountProperty);
            set => SetValue(MaximumCharactersCountProperty, value);
        }

        /// <summary>
        /// InitializeComponent builds the view's compiled XAML content.
        /// </summary>
        public ReadingEntry ()
		{
			InitializeComponent ();			
		}

        ~ReadingEntry()
        {
        }
	}
}
