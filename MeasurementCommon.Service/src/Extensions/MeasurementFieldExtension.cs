/*
 * Pulls attribute references out of measurement field default values written as a prefix and a
 * name joined by a colon, with "UUT" or "Tool" as the prefix, and then fills those fields with
 * values fetched for the named attributes. The name getters and GetAttributeName read the same
 * format. UpsertDefaultValueByAttributeAsync uses GetAttributeName to match each field to an
 * attribute view, so a field is filled only while its default value still holds the reference.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Uncertainty;
using MeasurementCommon.Domain.Models.Measurements;

namespace MeasurementCommon.Service.Extensions
{
    public static class MeasurementFieldExtension
    {
        /// <summary>
        /// Blank default values are skipped and only two-part values with the "UUT" prefix count,
        /// so "UUT:Serial" yields "Serial" while "UUT:a:b" yields nothing; a name used by several
        /// fields is returned once.
        /// </summary>
        public static List<string> GetUnitUnderTestAttributeNames(this IEnumerable<MeasurementField> measurementFields)
        {
            var names = measurementFields.Where(item => item.DefaultValue.IsNotNullOrWhiteSpace())
                .Select(item => item.DefaultValue.SplitByColon())
                .Where(item => item.Count == 2 && item.First() == "UUT")
                .Select(item => item.LastOrDefault());

            return names.Distinct().ToList();
        }

        public static List<string> GetReferenceStandardAttributeNames(this IEnumerable<MeasurementField> measurementFields)
        {
            var names = measurementFields.Where(item => item.DefaultValue.IsNotNullOrWhiteSpace())
                .Select(item => item.DefaultValue.SplitByColon())
                .Where(item => item.Count == 2 && item.First() == "Tool")
                .Select(item => item.LastOrDefault());

            return names.Distinct().ToList();
        }

        /// <summary>
        /// Returns early when the name delegate gives no names or the fallback lookup gives no
        /// views. Otherwise each field with the matching prefix takes the value of the first view
        /// with the same name, in both DefaultValue and Value; a missing match or a blank value
        /// leaves the reference in place.
        /// </summary>
        public static async Task UpsertDefaultValueByAttributeAsync(
            this IEnumerable<MeasurementField> measurementFields,
            System.Func<int, List<string>, Task<List<AttributeView>>> getFallbackAttributeViewsAsync,
            System.Func<List<string>> getAttributeNames,
            int attributeProprietorId,
            string attributePrefix)
        {
            var attributeNames = getAttributeNames();
            if (attributeNames.Empty())
            { return; }

            var fallbackAttributeViews = await getFallbackAttributeViewsAsync(attributeProprietorId, attributeNames);

            if (fallbackAttributeViews.Empty())
            { return; }

            foreach (var measurementField in measurementFields)
            {
                // The attributes are of one kind ("UUT" or "Tool"): a field of the other prefix
                // that names the same attribute keeps its reference.
                if (measurementField.DefaultValue.SplitByColon().FirstOrDefault() != attributePrefix)
                { continue; }

                string defaultValue = fallbackAttributeViews
                    .Where(attr => attr.Name == GetAttributeName(measurementField))
                    .Select(attr => attr.Value)
                    .FirstOrDefault();

                if (defaultValue.IsNotNullOrWhiteSpace())
                {
                    measurementField.DefaultValue = defaultValue;
                    measurementField.Value = defaultValue;
                }
            }
        }

        /// <summary>
        /// Returns null for blank values, for values that do not split into exactly two parts, and
        /// for prefixes other than "Tool" or "UUT".
        /// </summary>
        public static string GetAttributeName(this MeasurementField measurementField)
        {
            if (string.IsNullOrWhiteSpace(measurementField.DefaultValue))
            {
                return null;
            }

            var values = measurementField.DefaultValue.SplitByColon();
            if (values.Count == 2)
            {
                if (values.First() == "Tool" || values.First() == "UUT")
                {
                    return values.LastOrDefault();
                }
            }

            return null;
        }
    }
}
