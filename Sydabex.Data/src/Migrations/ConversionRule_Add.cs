/*
 * Updates the schema behind DatabaseContext so conversion and rounding settings are stored per
 * measured quantity. Up renames the ConversionLogic column to TurConversionLogic in
 * ServiceMeasurement and MeasurementSet. It then adds columns to six tables and finally creates a
 * ConversionRule table. ServiceMeasurement gets ConversionLogic and ConversionRuleId pairs per
 * quantity, while MeasurementSet gets ConversionLogic plus the same rounding and expression fields
 * that ConversionRule holds. Every added column is nullable except the bool flags, which are
 * required and default to false.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200120082714_ConversionRule_Add")]
    public partial class ConversionRule_Add : Migration
    {
        /// <summary>
        /// EF Core runs Up when this migration is applied. The DbContext attribute ties it to
        /// DatabaseContext, and the Migration attribute gives the id that EF records as applied and
        /// sorts migrations by, so the operations here run after every migration with a lower id.
        /// The steps run in the listed order, so the renames happen before any column that depends
        /// on them.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // RenameColumn keeps the existing values, so after this step TurConversionLogic holds
            // whatever was stored in ConversionLogic; those values are carried over as they are.
            migrationBuilder.RenameColumn(name: "ConversionLogic", table: "ServiceMeasurement", newName: "TurConversionLogic");

            // This rename likewise carries the old ConversionLogic values of MeasurementSet into
            // TurConversionLogic, which is why TurConversionLogic is not added again below.
            migrationBuilder.RenameColumn(name: "ConversionLogic", table: "MeasurementSet", newName: "TurConversionLogic");

            // A nullable column added to a table that already has rows leaves NULL in every
            // existing row. Code reading ChannelTitle, or any other nullable column added below,
            // must therefore handle NULL for rows written before this migration.
            migrationBuilder.AddColumn<string>(name: "ChannelTitle", table: "ServiceMeasurement", nullable: true);

            // In ServiceMeasurement, CvValue, MeanValue, Nominal, SdValue, Specification, Tar and
            // Tol each get a ConversionLogic int and a ConversionRuleId int. Tur gets only
            // TurConversionRuleId, because its logic column came from the rename. Reading gets
            // only ReadingConversionRuleId and no logic column.
            migrationBuilder.AddColumn<int>(name: "CvValueConversionLogic", table: "ServiceMeasurement", nullable: true);

            // The ConversionRuleId columns are plain nullable ints. This migration declares no
            // foreign key or index from them to ConversionRule.Id, so the database itself does not
            // tie a stored id to a ConversionRule row.
            migrationBuilder.AddColumn<int>(name: "CvValueConversionRuleId", table: "ServiceMeasurement", nullable: true);

            // A NOT NULL column can only be added to a populated table if a default fills the
            // existing rows, and SQLite rejects such an addition without one. With defaultValue
            // false, every row that exists when this runs reads DisplaySelectedSpecification as
            // false. SetExpectedValueFromTool and UseBaseValue follow the same rule.
            migrationBuilder.AddColumn<bool>(name: "DisplaySelectedSpecification", table: "ServiceMeasurement", nullable: false, defaultValue: false);

            migrationBuilder.AddColumn<int>(name: "MeanValueConversionLogic", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<int>(name: "MeanValueConversionRuleId", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<string>(name: "MeasuredValueTitle", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<int>(name: "NominalConversionLogic", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<int>(name: "NominalConversionRuleId", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<int>(name: "ReadingConversionRuleId", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<int>(name: "SdValueConversionLogic", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<int>(name: "SdValueConversionRuleId", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<bool>(name: "SetExpectedValueFromTool", table: "ServiceMeasurement", nullable: false, defaultValue: false);

            migrationBuilder.AddColumn<int>(name: "SpecificationConversionLogic", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<int>(name: "SpecificationConversionRuleId", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<string>(name: "SubtitlesToReadings", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TarConversionLogic", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TarConversionRuleId", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TolConversionLogic", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TolConversionRuleId", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TurConversionRuleId", table: "ServiceMeasurement", nullable: true);

            migrationBuilder.AddColumn<bool>(name: "UseBaseValue", table: "ServiceMeasurement", nullable: false, defaultValue: false);

            // MeasurementSet repeats the ChannelTitle, MeasuredValueTitle, SubtitlesToReadings,
            // DisplaySelectedSpecification and UseBaseValue columns of ServiceMeasurement, but it
            // has no ConversionRuleId columns. Instead, each quantity stores RuleExpression,
            // RoundingType, RoundingMethod, RoundingParameter and RoundingShift, the same five
            // fields a ConversionRule row has.
            migrationBuilder.AddColumn<string>(name: "ChannelTitle", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "CvValueConversionLogic", table: "MeasurementSet", nullable: true);

            // In each quantity group, RoundingMethod, RoundingShift and RoundingType are ints, and
            // RoundingParameter and RuleExpression are strings, matching the types in
            // ConversionRule. All five are nullable here, whereas ConversionRule makes
            // RoundingType and RoundingMethod required, so a set row may hold NULL where a rule
            // row cannot.
            migrationBuilder.AddColumn<int>(name: "CvValueRoundingMethod", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "CvValueRoundingParameter", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "CvValueRoundingShift", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "CvValueRoundingType", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "CvValueRuleExpression", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<bool>(name: "DisplaySelectedSpecification", table: "MeasurementSet", nullable: false, defaultValue: false);

            migrationBuilder.AddColumn<int>(name: "MeanValueConversionLogic", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "MeanValueRoundingMethod", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "MeanValueRoundingParameter", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "MeanValueRoundingShift", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "MeanValueRoundingType", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "MeanValueRuleExpression", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "MeasuredValueTitle", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "NominalConversionLogic", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "NominalRoundingMethod", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "NominalRoundingParameter", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "NominalRoundingShift", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "NominalRoundingType", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "NominalRuleExpression", table: "MeasurementSet", nullable: true);

            // The Reading group gets the five rounding and expression columns but no
            // ReadingConversionLogic, just as ServiceMeasurement has no Reading logic column.
            migrationBuilder.AddColumn<int>(name: "ReadingRoundingMethod", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "ReadingRoundingParameter", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "ReadingRoundingShift", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "ReadingRoundingType", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "ReadingRuleExpression", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "SdValueConversionLogic", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "SdValueRoundingMethod", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "SdValueRoundingParameter", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "SdValueRoundingShift", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "SdValueRoundingType", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "SdValueRuleExpression", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "SpecificationConversionLogic", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "SpecificationRoundingMethod", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "SpecificationRoundingParameter", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "SpecificationRoundingShift", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "SpecificationRoundingType", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "SpecificationRuleExpression", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "SubtitlesToReadings", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TarConversionLogic", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TarRoundingMethod", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "TarRoundingParameter", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TarRoundingShift", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TarRoundingType", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "TarRuleExpression", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TolConversionLogic", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TolRoundingMethod", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "TolRoundingParameter", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TolRoundingShift", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TolRoundingType", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "TolRuleExpression", table: "MeasurementSet", nullable: true);

            // After the Tur columns, all nine quantity groups in MeasurementSet (CvValue,
            // MeanValue, Nominal, Reading, SdValue, Specification, Tar, Tol, Tur) have the five
            // rule fields. Eight of them have a ConversionLogic column, and Reading does not.
            migrationBuilder.AddColumn<int>(name: "TurRoundingShift", table: "MeasurementSet", nullable: true);

            // The Tur group has no TurConversionLogic added here because the column already exists
            // after the rename at the top of Up.
            migrationBuilder.AddColumn<int>(name: "TurRoundingMethod", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "TurRoundingParameter", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<int>(name: "TurRoundingType", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<string>(name: "TurRuleExpression", table: "MeasurementSet", nullable: true);

            migrationBuilder.AddColumn<bool>(name: "UseBaseValue", table: "MeasurementSet", nullable: false, defaultValue: false);

            // MeasurementPointTolerance gets two nullable decimal columns, so rows from before
            // this migration hold NULL in MinimumRaw and MaximumRaw until a value is written.
            migrationBuilder.AddColumn<decimal>(name: "MaximumRaw", table: "MeasurementPointTolerance", nullable: true);

            migrationBuilder.AddColumn<decimal>(name: "MinimumRaw", table: "MeasurementPointTolerance", nullable: true);

            // MeasurementPoint gets both decimal columns (NominalRaw, OriginalExpectedValue,
            // ToleranceMinimumRaw, ToleranceMaximumRaw) and string columns (NominalString,
            // RangeMinString, RangeMaxString), alongside a DecimalPlaces int. All of them start as
            // NULL on existing rows.
            migrationBuilder.AddColumn<int>(name: "DecimalPlaces", table: "MeasurementPoint", nullable: true);

            migrationBuilder.AddColumn<decimal>(name: "NominalRaw", table: "MeasurementPoint", nullable: true);

            migrationBuilder.AddColumn<string>(name: "NominalString", table: "MeasurementPoint", nullable: true);

            migrationBuilder.AddColumn<decimal>(name: "OriginalExpectedValue", table: "MeasurementPoint", nullable: true);

            migrationBuilder.AddColumn<string>(name: "RangeMaxString", table: "MeasurementPoint", nullable: true);

            migrationBuilder.AddColumn<string>(name: "RangeMinString", table: "MeasurementPoint", nullable: true);

            migrationBuilder.AddColumn<decimal>(name: "ToleranceMaximumRaw", table: "MeasurementPoint", nullable: true);

            migrationBuilder.AddColumn<decimal>(name: "ToleranceMinimumRaw", table: "MeasurementPoint", nullable: true);

            // The new Measurement columns are double, while the Raw columns added to
            // MeasurementPoint and MeasurementPointTolerance are decimal. The numeric type
            // therefore differs by table.
            migrationBuilder.AddColumn<double>(name: "CVRaw", table: "Measurement", nullable: true);

            migrationBuilder.AddColumn<double>(name: "MeanRaw", table: "Measurement", nullable: true);

            migrationBuilder.AddColumn<double>(name: "SDRaw", table: "Measurement", nullable: true);

            migrationBuilder.AddColumn<double>(name: "TARRaw", table: "Measurement", nullable: true);

            // TOL is the only non-Raw column added to Measurement, and TOLRaw is added next to it.
            // CV, Mean, SD, TAR and TUR each get only a Raw column in this migration.
            migrationBuilder.AddColumn<double>(name: "TOL", table: "Measurement", nullable: true);

            migrationBuilder.AddColumn<double>(name: "TOLRaw", table: "Measurement", nullable: true);

            migrationBuilder.AddColumn<double>(name: "TURRaw", table: "Measurement", nullable: true);

            // CertificationCapability gets three nullable text columns (CmcClarification,
            // CmcComment, CmcExpression) and one required flag.
            migrationBuilder.AddColumn<string>(name: "CmcClarification", table: "CertificationCapability", nullable: true);

            migrationBuilder.AddColumn<string>(name: "CmcComment", table: "CertificationCapability", nullable: true);

            migrationBuilder.AddColumn<string>(name: "CmcExpression", table: "CertificationCapability", nullable: true);

            // IsRangeEndInclusive is required with a false default, so every capability that
            // existed before this migration reads as false until it is updated.
            migrationBuilder.AddColumn<bool>(name: "IsRangeEndInclusive", table: "CertificationCapability", nullable: false, defaultValue: false);

            // ConversionRule is created last and starts empty, so its required columns (UniqueId,
            // IsDirty, RoundingType, RoundingMethod) need no defaults. The Sqlite:Autoincrement
            // annotation makes SQLite assign Id on insert and never reuse an Id from a deleted
            // row. No column or constraint added earlier in Up refers to this table, so creating
            // it after the column additions does not affect them.
            migrationBuilder.CreateTable(name: "ConversionRule", columns: table => new { Id = table.Column<int>(nullable: false).Annotation("Sqlite:Autoincrement", true), UniqueId = table.Column<Guid>(nullable: false), IsDirty = table.Column<bool>(nullable: false), RuleName = table.Column<string>(nullable: true), RuleExpression = table.Column<string>(nullable: true), RoundingType = table.Column<int>(nullable: false), RoundingMethod = table.Column<int>(nullable: false), RoundingParameter = table.Column<string>(nullable: true), RoundingShift = table.Column<int>(nullable: true) }, constraints: table => { table.PrimaryKey("PK_ConversionRule", x => x.Id); });
        }
    }
}
