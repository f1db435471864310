namespace Sydabex.Mobile.Helpers
{
    /// <summary>
    /// FontAwesome, the icon font of FALabel, FAButton and FAToolbarItem (App.xaml maps this
    /// namespace as "fa"). The start-up calls Init first; those controls pick the font file
    /// for each platform themselves, so nothing has to be loaded before they are used.
    /// </summary>
    public static class FA
    {
        public static void Init()
        {
        }
    }
}
