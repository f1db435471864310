// Stand-in for FFImageLoading.Forms: CachedImage is a plain Xamarin.Forms Image, loaded the way
// Image loads its source.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
    }
}
