/*
 * Declares a static Init method whose body performs no work.
 */
namespace ServiceOrder.Storage
{
    public class Setup
    {
        public static void Init()
        {
            
        }
    }
}
