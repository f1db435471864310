namespace Sydabex.Core.Lib.Measurements.Tar
{
    using System.Collections.Generic;
    using System.Linq;
    using Sydabex.Core.Lib.Calculation;

    /// <summary>
    /// Test accuracy ratio (TAR) of measurement points: the width of the point's tolerance
    /// divided by the width of the reference tool's tolerance at the same value.
    /// </summary>
    public static class TarUtil
    {
        /// <summary>
        /// The TAR of every point whose reference tolerance is known and not zero, by measurement
        /// point id. The reference tolerance is that of the point's selected tool ranges (the
        /// widest of them), or else that of the tool's manufacturer specification whose range
        /// holds the expected value.
        /// </summary>
        public static Dictionary<int, double?> CalculateTars(List<SpecificationModel> specifications, List<MeasurementFormModel> measurementFormModels)
        {
            var tars = new Dictionary<int, double?>();

            foreach (var form in measurementFormModels)
            {
                var expectedValue = MeasurementMath.GetExpectedValue(form.NominalRaw, form.OriginalExpectedValue, form.UseExpectedValue);
                var referenceWidth = form.ToolRangeSelected && form.ToolFormModels != null && form.ToolFormModels.Any()
                    ? form.ToolFormModels.Max(tool => ToleranceWidth(MeasurementMath.MeasurementMinMaxOld(expectedValue, tool.ToolToleranceMin, tool.ToolToleranceMax,
                        tool.ToolToleranceType, form.ToleranceMode, form.ToleranceUnit, tool.ToolResolutionCount, tool.ToolResolution)))
                    : GetSpecificationWidth(specifications, form.ProductId, expectedValue);

                if (!referenceWidth.HasValue || referenceWidth.Value == 0) continue;

                var width = ToleranceWidth(MeasurementMath.MeasurementMinMaxOld(expectedValue, form.ToleranceMinimum, form.ToleranceMaximum,
                    form.ToleranceType, form.ToleranceMode, form.ToleranceUnit, form.ResolutionCount, form.Resolution));

                tars[form.MeasurementPointId] = (double)(width / referenceWidth.Value);
            }

            return tars;
        }

        private static decimal? GetSpecificationWidth(List<SpecificationModel> specifications, int? productId, decimal? expectedValue)
        {
            var value = expectedValue.GetValueOrDefault();
            var specification = (specifications ?? new List<SpecificationModel>())
                .Where(item => item.ProductId == productId)
                .FirstOrDefault(item => (!item.RangeMin.HasValue || item.RangeMin.Value <= value) && (!item.RangeMax.HasValue || value <= item.RangeMax.Value));

            if (specification == null) return null;

            return ToleranceWidth(MeasurementMath.MeasurementMinMaxOld(expectedValue, specification.Minimum, specification.Maximum,
                specification.ToleranceType, specification.ToleranceMode, specification.ToleranceUnit, specification.ResolutionCount, specification.Resolution));
        }

        private static decimal ToleranceWidth((decimal min, decimal max) limits)
        {
            return limits.max - limits.min;
        }
    }
}
