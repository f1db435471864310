/*
 * Makes a Label render with the FontAwesome font, picking the font file path that each runtime
 * platform expects: UWP, Android or iOS.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.UserControl.FontAwesome
{
    public class FALabel : Label
    {
        public FALabel()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.UWP:
                    FontFamily = "/Assets/Fonts/FontAwesome.ttf#FontAwesome";
                    break;
                case Device.Android:
                    FontFamily = "Fonts/FontAwesome.ttf#FontAwesome";
                    break;
                case Device.iOS:
                    FontFamily = "Resources/FontAwesome.ttf#FontAwesome";
                    break;
                // FontFamily is left unset on any other platform.
                default:
                    break;
            }
        }
    }
}
