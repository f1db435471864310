/*
 * Declares a static Init method whose body performs no work.
 */
namespace Measurement.Storage
{
    public static class Setup
    {
        public static void Init()
        {
        }
    }
}
