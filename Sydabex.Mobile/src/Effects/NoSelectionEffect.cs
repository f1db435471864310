/*
 * Routes to the platform effect registered under the id Effects.NoSelectionEffect.
 */
using Xamarin.Forms;

namespace Sydabex.Mobile.Effects 
{
    public class NoSelectionEffect : RoutingEffect
    {
        public NoSelectionEffect() : base("Effects.NoSelectionEffect")
        {
        }
    }
}
