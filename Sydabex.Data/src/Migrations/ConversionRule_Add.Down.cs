/*
 * Reverts the schema changes that brought in conversion rules, for Entity Framework Core to run
 * when the database is migrated back below this migration. Down removes the ConversionRule table
 * and then strips columns from six tables: per-value conversion, rounding and rule-expression
 * columns from ServiceMeasurement and MeasurementSet, Raw, string and related columns from
 * MeasurementPoint, MeasurementPointTolerance and Measurement, and the Cmc columns and
 * IsRangeEndInclusive from CertificationCapability. The migration builder only records these
 * operations, and EF Core turns them into SQL and applies them in the order they are added. Every
 * dropped column loses its data; only the values in the two TurConversionLogic columns carry over,
 * because those columns are renamed rather than dropped.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    public partial class ConversionRule_Add : Migration
    {
        /// <summary>
        /// EF Core calls this when the database is moved back past this migration, so after it runs
        /// the schema must match the model from before this migration. Nothing here copies data out
        /// first, so rows in ConversionRule and the values in every dropped column are gone once
        /// Down completes.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The whole ConversionRule table is removed in one step, together with every row it
            // holds. The rule id columns dropped further down on ServiceMeasurement are removed
            // separately, so this drop does not clear them.
            migrationBuilder.DropTable(
                name: "ConversionRule");

            // ServiceMeasurement keeps only one conversion column, which is produced by the rename
            // at the end. Every per-value column, whether logic or rule id, is dropped here except
            // TurConversionLogic, which Up renamed from ConversionLogic and which is left in place
            // so it can become ConversionLogic again.
            migrationBuilder.DropColumn(
                name: "ChannelTitle",
                table: "ServiceMeasurement");

            // Value kinds on ServiceMeasurement come in pairs of a ConversionLogic column and a
            // ConversionRuleId column; for CvValue the pair is CvValueConversionLogic here and
            // CvValueConversionRuleId next. Each DropColumn stands alone, so the order inside this
            // run of drops does not matter.
            migrationBuilder.DropColumn(
                name: "CvValueConversionLogic",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "CvValueConversionRuleId",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "DisplaySelectedSpecification",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "MeanValueConversionLogic",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "MeanValueConversionRuleId",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "MeasuredValueTitle",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "NominalConversionLogic",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "NominalConversionRuleId",
                table: "ServiceMeasurement");

            // On this table Reading appears only as this rule id column, so only this one Reading
            // column is dropped here.
            migrationBuilder.DropColumn(
                name: "ReadingConversionRuleId",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "SdValueConversionLogic",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "SdValueConversionRuleId",
                table: "ServiceMeasurement");

            // SetExpectedValueFromTool is dropped from ServiceMeasurement without being tied to
            // any value prefix, as are ChannelTitle, DisplaySelectedSpecification,
            // MeasuredValueTitle, SubtitlesToReadings and UseBaseValue; the same six names are
            // dropped from MeasurementSet below.
            migrationBuilder.DropColumn(
                name: "SetExpectedValueFromTool",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "SpecificationConversionLogic",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "SpecificationConversionRuleId",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "SubtitlesToReadings",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "TarConversionLogic",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "TarConversionRuleId",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "TolConversionLogic",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "TolConversionRuleId",
                table: "ServiceMeasurement");

            // TurConversionRuleId is dropped, but TurConversionLogic is not in this list. That
            // column survives under its old name below, so it must not be added to the drops.
            migrationBuilder.DropColumn(
                name: "TurConversionRuleId",
                table: "ServiceMeasurement");

            // UseBaseValue is the last ServiceMeasurement drop; the rename of TurConversionLogic
            // on this table is issued only after the drops on every other table.
            migrationBuilder.DropColumn(
                name: "UseBaseValue",
                table: "ServiceMeasurement");

            // MeasurementSet holds a larger group for each value prefix: RoundingMethod,
            // RoundingParameter, RoundingShift, RoundingType and RuleExpression, plus
            // ConversionLogic where a prefix has one. For Nominal that is six drops,
            // NominalConversionLogic through NominalRuleExpression.
            migrationBuilder.DropColumn(
                name: "ChannelTitle",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "CvValueConversionLogic",
                table: "MeasurementSet");

            // The CvValue group is the pattern for the rest of this table: CvValueConversionLogic
            // above, then the four rounding columns and CvValueRuleExpression.
            migrationBuilder.DropColumn(
                name: "CvValueRoundingMethod",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "CvValueRoundingParameter",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "CvValueRoundingShift",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "CvValueRoundingType",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "CvValueRuleExpression",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "DisplaySelectedSpecification",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "MeanValueConversionLogic",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "MeanValueRoundingMethod",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "MeanValueRoundingParameter",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "MeanValueRoundingShift",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "MeanValueRoundingType",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "MeanValueRuleExpression",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "MeasuredValueTitle",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "NominalConversionLogic",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "NominalRoundingMethod",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "NominalRoundingParameter",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "NominalRoundingShift",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "NominalRoundingType",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "NominalRuleExpression",
                table: "MeasurementSet");

            // The Reading group on this table is made of the four rounding columns and
            // ReadingRuleExpression, with no ConversionLogic column among them.
            migrationBuilder.DropColumn(
                name: "ReadingRoundingMethod",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "ReadingRoundingParameter",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "ReadingRoundingShift",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "ReadingRoundingType",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "ReadingRuleExpression",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SdValueConversionLogic",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SdValueRoundingMethod",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SdValueRoundingParameter",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SdValueRoundingShift",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SdValueRoundingType",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SdValueRuleExpression",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SpecificationConversionLogic",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SpecificationRoundingMethod",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SpecificationRoundingParameter",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SpecificationRoundingShift",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SpecificationRoundingType",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SpecificationRuleExpression",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "SubtitlesToReadings",
                table: "MeasurementSet");

            // Tar follows the same six-column pattern as CvValue, MeanValue, Nominal, SdValue and
            // Specification.
            migrationBuilder.DropColumn(
                name: "TarConversionLogic",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TarRoundingMethod",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TarRoundingParameter",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TarRoundingShift",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TarRoundingType",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TarRuleExpression",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TolConversionLogic",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TolRoundingMethod",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TolRoundingParameter",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TolRoundingShift",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TolRoundingType",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TolRuleExpression",
                table: "MeasurementSet");

            // Tur's drops skip TurConversionLogic because the final rename turns that column back
            // into ConversionLogic. Adding it here would leave nothing to rename.
            migrationBuilder.DropColumn(
                name: "TurRoundingShift",
                table: "MeasurementSet");

            // TurRoundingShift is dropped before TurRoundingMethod, unlike the other groups, where
            // Shift follows Parameter. Since each drop is independent, this order has no effect on
            // the result.
            migrationBuilder.DropColumn(
                name: "TurRoundingMethod",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TurRoundingParameter",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TurRoundingType",
                table: "MeasurementSet");

            migrationBuilder.DropColumn(
                name: "TurRuleExpression",
                table: "MeasurementSet");

            // UseBaseValue closes the MeasurementSet drops; after this only TurConversionLogic is
            // left of the conversion columns on this table, ready for the rename at the end.
            migrationBuilder.DropColumn(
                name: "UseBaseValue",
                table: "MeasurementSet");

            // Only the Raw columns are touched on MeasurementPointTolerance; any Maximum or
            // Minimum columns without the suffix stay as they are.
            migrationBuilder.DropColumn(
                name: "MaximumRaw",
                table: "MeasurementPointTolerance");

            migrationBuilder.DropColumn(
                name: "MinimumRaw",
                table: "MeasurementPointTolerance");

            // MeasurementPoint loses DecimalPlaces, OriginalExpectedValue, the Raw columns for the
            // nominal and tolerance bounds, and the string columns for the nominal and range
            // bounds.
            migrationBuilder.DropColumn(
                name: "DecimalPlaces",
                table: "MeasurementPoint");

            migrationBuilder.DropColumn(
                name: "NominalRaw",
                table: "MeasurementPoint");

            migrationBuilder.DropColumn(
                name: "NominalString",
                table: "MeasurementPoint");

            migrationBuilder.DropColumn(
                name: "OriginalExpectedValue",
                table: "MeasurementPoint");

            migrationBuilder.DropColumn(
                name: "RangeMaxString",
                table: "MeasurementPoint");

            migrationBuilder.DropColumn(
                name: "RangeMinString",
                table: "MeasurementPoint");

            migrationBuilder.DropColumn(
                name: "ToleranceMaximumRaw",
                table: "MeasurementPoint");

            migrationBuilder.DropColumn(
                name: "ToleranceMinimumRaw",
                table: "MeasurementPoint");

            // On Measurement each statistic loses its Raw column: CVRaw, MeanRaw, SDRaw, TARRaw,
            // TOLRaw and TURRaw.
            migrationBuilder.DropColumn(
                name: "CVRaw",
                table: "Measurement");

            migrationBuilder.DropColumn(
                name: "MeanRaw",
                table: "Measurement");

            migrationBuilder.DropColumn(
                name: "SDRaw",
                table: "Measurement");

            migrationBuilder.DropColumn(
                name: "TARRaw",
                table: "Measurement");

            // TOL is the only column without the Raw suffix dropped from Measurement, so it goes
            // along with TOLRaw while the other statistics lose only their Raw column.
            migrationBuilder.DropColumn(
                name: "TOL",
                table: "Measurement");

            migrationBuilder.DropColumn(
                name: "TOLRaw",
                table: "Measurement");

            migrationBuilder.DropColumn(
                name: "TURRaw",
                table: "Measurement");

            // CertificationCapability loses its three Cmc columns and IsRangeEndInclusive, which
            // have no link to the conversion columns, so their position in this sequence does not
            // matter.
            migrationBuilder.DropColumn(
                name: "CmcClarification",
                table: "CertificationCapability");

            migrationBuilder.DropColumn(
                name: "CmcComment",
                table: "CertificationCapability");

            migrationBuilder.DropColumn(
                name: "CmcExpression",
                table: "CertificationCapability");

            // This is the final DropColumn; the two renames follow, so every conversion column
            // that is to be removed is already gone by the time TurConversionLogic is renamed on
            // either table.
            migrationBuilder.DropColumn(
                name: "IsRangeEndInclusive",
                table: "CertificationCapability");

            // Rename rather than drop-and-add, undoing Up's rename. The restored ConversionLogic
            // column keeps this column's existing type and contents instead of being recreated
            // empty, so the conversion logic carried into TurConversionLogic comes back. The
            // rename runs after every drop on this table, so the new name is only taken once
            // TurConversionRuleId and the other conversion columns are gone.
            migrationBuilder.RenameColumn(
                name: "TurConversionLogic",
                table: "ServiceMeasurement",
                newName: "ConversionLogic");

            // On MeasurementSet, the restored ConversionLogic column comes from TurConversionLogic,
            // again keeping that column's type and data. This pairs with the skipped drop above;
            // both tables must end with exactly one ConversionLogic column for the earlier model
            // to match.
            migrationBuilder.RenameColumn(
                name: "TurConversionLogic",
                table: "MeasurementSet",
                newName: "ConversionLogic");
        }
    }
}
