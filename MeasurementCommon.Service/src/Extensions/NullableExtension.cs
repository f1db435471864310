namespace MeasurementCommon.Service.Extensions
{
    public static class NullableExtension
    {
        /// <summary>
        /// True for no value and for zero, the id of a record not stored yet.
        /// </summary>
        public static bool IsNullOrDefault(this int? value) => value.GetValueOrDefault() == 0;
    }
}
