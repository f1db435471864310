// Stand-in for FFImageLoading: the image service. There is no cache of its own to set up, so
// Initialize only records that it was called.
namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        private bool _initialized;

        public void Initialize()
        {
            _initialized = true;
        }
    }
}
