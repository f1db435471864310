namespace Sydabex.Mobile.UserControl
{
    using Xamarin.Forms;

    public partial class ReadingEntry : ContentView
    {
        /// <summary>
        /// Identifies the HasBorder bindable property.
        /// </summary>
        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create(
            propertyName: "HasBorder",
            returnType: typeof(bool),
            declaringType: typeof(ReadingEntry),
            defaultValue: true);

        /// <summary>
        /// Identifies the BorderThickness bindable property.
        /// </summary>
        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(
            propertyName: "BorderThickness",
            returnType: typeof(Thickness),
            declaringType: typeof(ReadingEntry),
            defaultValue: new Thickness(2));

        /// <summary>
        /// Identifies the MaximumCharactersCount bindable property.
        /// </summary>
        public static readonly BindableProperty MaximumCharactersCountProperty = BindableProperty.Create(
            propertyName: "MaximumCharactersCount",
            returnType: typeof(int?),
            declaringType: typeof(ReadingEntry));

        /// <summary>
        /// Identifies the ParentContext bindable property.
        /// </summary>
        public static readonly BindableProperty ParentContextProperty = BindableProperty.Create(
            propertyName: "ParentContext",
            returnType: typeof(object),
            declaringType: typeof(ReadingEntry),
            propertyChanged: OnParentContextPropertyChanged);
    }
}
