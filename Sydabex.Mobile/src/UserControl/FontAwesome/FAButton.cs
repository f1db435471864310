/*
 * Makes a Button that renders with the FontAwesome font, choosing the font path per runtime
 * platform and keeping it out of tab navigation.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.FontAwesome
{
    public class FAButton : Button
    {
        public FAButton()
        {
            IsTabStop = false;

            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    FontFamily = "Resources/FontAwesome.ttf#FontAwesome";
                    break;
                case Device.UWP:
                    FontFamily = "/Assets/Fonts/FontAwesome.ttf#FontAwesome";
                    break;
                case Device.Android:
                    FontFamily = "Fonts/FontAwesome.ttf#FontAwesome";
                    break;
                // Other platforms keep the default FontFamily.
                default:
                    break;
            }
        }
    }
}
