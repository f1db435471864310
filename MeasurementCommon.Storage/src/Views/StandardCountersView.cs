/*
 * Five int counters with no logic; each reads 0 until a caller assigns it.
 */
namespace MeasurementCommon.Storage.Views
{
    public class StandardCountersView
    {
        public int PreviouslyUsed { get; set; }

        public int AssetSpecifications { get; set; }

        public int ProductSpecifications { get; set; }

        public int GenericForProductType { get; set; }

        public int ProductFamilySpecifications { get; set; }
    }
}
