/*
 * Rebuilds the SQLite MeasurementPoint table in place and adds a nullable AssetRangeId column, a
 * foreign key to ToolRange that is set to NULL when the referenced range is deleted. The DbContext
 * attribute ties the migration to DatabaseContext, and EF Core orders it among the others by the
 * id in the Migration attribute. Up runs one raw SQL script that copies the rows aside, recreates
 * the table, copies the rows back, and rebuilds the indexes. Down runs nothing.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;
namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20221117141616_MeasurementPointChanged")]
    public partial class MeasurementPointChanged : Migration
    {
        /// <summary>
        /// Existing rows keep every value they had, because each old column is copied by name.
        /// AssetRangeId is the only column left out of the INSERT list, so it is NULL on every
        /// copied row. For example, a row with Id 42 and ToolRangeId 7 comes back with Id 42,
        /// ToolRangeId 7 and AssetRangeId NULL. Keeping the explicit Id values means rows elsewhere
        /// that hold these keys still match after the rebuild.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM MeasurementPoint;

DROP TABLE MeasurementPoint;

CREATE TABLE MeasurementPoint (
    UniqueId                       BLOB            NOT NULL,
    Id                             INTEGER         NOT NULL
                                                   CONSTRAINT PK_MeasurementPoint PRIMARY KEY AUTOINCREMENT,
    IsDirty                        INTEGER         NOT NULL,
    MeasurementNotTakenResult      INTEGER,
    HideFromCertificate            INTEGER         NOT NULL,
    MeasurementNotTakenReason      TEXT,
    MuParameters                   TEXT,
    MeasurementSetId               INTEGER         NOT NULL,
    UncertaintyBudgetId            INTEGER,
    RangeMin                       DECIMAL (18, 6),
    RangeMax                       DECIMAL (18, 6),
    ToleranceType                  INTEGER         NOT NULL,
    PrecisionType                  INTEGER         NOT NULL,
    Readings                       INTEGER         NOT NULL,
    ChannelsType                   INTEGER         NOT NULL,
    ChannelCount                   INTEGER         NOT NULL,
    SpecificationName              TEXT,
    ParameterName                  TEXT,
    UnitOfMeasure                  TEXT,
    DisplayFormat                  TEXT,
    ParameterId                    INTEGER         NOT NULL,
    Precision                      DECIMAL (18, 6),
    ToleranceMinimum               DECIMAL (18, 6),
    ToleranceMaximum               DECIMAL (18, 6),
    Resolution                     DECIMAL (18, 6),
    ResolutionCount                DECIMAL         NOT NULL,
    ExpectedValue                  DECIMAL (18, 6),
    Nominal                        DECIMAL (18, 6),
    ToolResolution                 TEXT,
    ToolResolutionCount            DECIMAL         NOT NULL,
    ToolRangeMin                   DECIMAL (18, 6),
    ToolRangeMax                   DECIMAL (18, 6),
    ToolToleranceMin               DECIMAL (18, 6),
    ToolToleranceMax               DECIMAL (18, 6),
    ToolUncertainty                TEXT,
    ToolToleranceType              INTEGER         NOT NULL,
    ToolRangeSelected              INTEGER         NOT NULL,
    IsToolRangesAvailable          INTEGER         NOT NULL,
    ToolRangeId                    INTEGER,
    UseErrorCorrection             INTEGER         NOT NULL,
    DisplayOrder                   INTEGER         NOT NULL,
    ConversionMultiplier           TEXT,
    DataVersion                    BLOB,
    TransformationType             INTEGER         NOT NULL,
    BaseValue                      TEXT,
    TestValue                      TEXT,
    IsForeign                      INTEGER         NOT NULL,
    IsLocallyAdded                 INTEGER         NOT NULL,
    IsMultiTolerance               INTEGER         NOT NULL
                                                   DEFAULT 0,
    ToolPrecision                  TEXT,
    ExpectedValueRaw               TEXT,
    UpdatedOnUtc                   TEXT            NOT NULL
                                                   DEFAULT '0001-01-01 00:00:00',
    DecimalPlaces                  INTEGER,
    NominalRaw                     DECIMAL (21, 9),
    NominalString                  TEXT,
    OriginalExpectedValue          DECIMAL (21, 9),
    RangeMaxString                 TEXT,
    RangeMinString                 TEXT,
    ToleranceMaximumRaw            DECIMAL (21, 9),
    ToleranceMinimumRaw            DECIMAL (21, 9),
    ExpectedValueDecimalPlaces     INTEGER,
    MeasurementPointType           INTEGER         NOT NULL
                                                   DEFAULT 0,
    ToleranceDecimalPlaces         INTEGER,
    CreatedOnUtc                   TEXT            NOT NULL
                                                   DEFAULT '0001-01-01 00:00:00',
    NominalErrors                  TEXT,
    ToleranceErrors                TEXT,
    ToolDrift                      DECIMAL (18, 6),
    ToolStability                  DECIMAL (18, 6),
    ToolUniformity                 DECIMAL (18, 6),
    HysteresisPoint                INTEGER         NOT NULL
                                                   DEFAULT 0,
    IsSecondaryToolRangesAvailable INTEGER         NOT NULL
                                                   DEFAULT 0,
    LinkedMeasurementPointId       INTEGER,
    MeasurementAdditionalToolId    INTEGER,
    MeasurementToolId              INTEGER,
    RangeMaxFormula                TEXT,
    RangeMinFormula                TEXT,
    ToleranceFormulaError          TEXT,
    ToleranceMaximumFormula        TEXT,
    ToleranceMinimumFormula        TEXT,
    ToolApplicationMode            INTEGER,
    ToolPrecisionFormula           TEXT,
    ToolSecondaryRangeSelected     INTEGER         NOT NULL
                                                   DEFAULT 0,
    ToolToleranceMode              INTEGER         NOT NULL
                                                   DEFAULT 0,
    ToolToleranceUnit              INTEGER         NOT NULL
                                                   DEFAULT 0,
    SpecificationMode              INTEGER         NOT NULL
                                                   DEFAULT 0,
    ToleranceMode                  INTEGER         NOT NULL
                                                   DEFAULT 0,
    ToleranceUnit                  INTEGER         NOT NULL
                                                   DEFAULT 0,
    AssetRangeId                   INTEGER         REFERENCES ToolRange (Id) ON DELETE SET NULL,
    CONSTRAINT FK_MeasurementPoint_MeasurementSet_MeasurementSetId FOREIGN KEY (
        MeasurementSetId
    )
    REFERENCES MeasurementSet (Id) ON DELETE CASCADE,
    CONSTRAINT FK_MeasurementPoint_Parameter_ParameterId FOREIGN KEY (
        ParameterId
    )
    REFERENCES Parameter (Id) ON DELETE CASCADE,
    CONSTRAINT FK_MeasurementPoint_ToolRange_ToolRangeId FOREIGN KEY (
        ToolRangeId
    )
    REFERENCES ToolRange (Id) ON DELETE SET NULL
);

INSERT INTO MeasurementPoint (
                                 UniqueId,
                                 Id,
                                 IsDirty,
                                 MeasurementNotTakenResult,
                                 HideFromCertificate,
                                 MeasurementNotTakenReason,
                                 MuParameters,
                                 MeasurementSetId,
                                 UncertaintyBudgetId,
                                 RangeMin,
                                 RangeMax,
                                 ToleranceType,
                                 PrecisionType,
                                 Readings,
                                 ChannelsType,
                                 ChannelCount,
                                 SpecificationName,
                                 ParameterName,
                                 UnitOfMeasure,
                                 DisplayFormat,
                                 ParameterId,
                                 Precision,
                                 ToleranceMinimum,
                                 ToleranceMaximum,
                                 Resolution,
                                 ResolutionCount,
                                 ExpectedValue,
                                 Nominal,
                                 ToolResolution,
                                 ToolResolutionCount,
                                 ToolRangeMin,
                                 ToolRangeMax,
                                 ToolToleranceMin,
                                 ToolToleranceMax,
                                 ToolUncertainty,
                                 ToolToleranceType,
                                 ToolRangeSelected,
                                 IsToolRangesAvailable,
                                 ToolRangeId,
                                 UseErrorCorrection,
                                 DisplayOrder,
                                 ConversionMultiplier,
                                 DataVersion,
                                 TransformationType,
                                 BaseValue,
                                 TestValue,
                                 IsForeign,
                                 IsLocallyAdded,
                                 IsMultiTolerance,
                                 ToolPrecision,
                                 ExpectedValueRaw,
                                 UpdatedOnUtc,
                                 DecimalPlaces,
                                 NominalRaw,
                                 NominalString,
                                 OriginalExpectedValue,
                                 RangeMaxString,
                                 RangeMinString,
                                 ToleranceMaximumRaw,
                                 ToleranceMinimumRaw,
                                 ExpectedValueDecimalPlaces,
                                 MeasurementPointType,
                                 ToleranceDecimalPlaces,
                                 CreatedOnUtc,
                                 NominalErrors,
                                 ToleranceErrors,
                                 ToolDrift,
                                 ToolStability,
                                 ToolUniformity,
                                 HysteresisPoint,
                                 IsSecondaryToolRangesAvailable,
                                 LinkedMeasurementPointId,
                                 MeasurementAdditionalToolId,
                                 MeasurementToolId,
                                 RangeMaxFormula,
                                 RangeMinFormula,
                                 ToleranceFormulaError,
                                 ToleranceMaximumFormula,
                                 ToleranceMinimumFormula,
                                 ToolApplicationMode,
                                 ToolPrecisionFormula,
                                 ToolSecondaryRangeSelected,
                                 ToolToleranceMode,
                                 ToolToleranceUnit,
                                 SpecificationMode,
                                 ToleranceMode,
                                 ToleranceUnit
                             )
                             SELECT UniqueId,
                                    Id,
                                    IsDirty,
                                    MeasurementNotTakenResult,
                                    HideFromCertificate,
                                    MeasurementNotTakenReason,
                                    MuParameters,
                                    MeasurementSetId,
                                    UncertaintyBudgetId,
                                    RangeMin,
                                    RangeMax,
                                    ToleranceType,
                                    PrecisionType,
                                    Readings,
                                    ChannelsType,
                                    ChannelCount,
                                    SpecificationName,
                                    ParameterName,
                                    UnitOfMeasure,
                                    DisplayFormat,
                                    ParameterId,
                                    Precision,
                                    ToleranceMinimum,
                                    ToleranceMaximum,
                                    Resolution,
                                    ResolutionCount,
                                    ExpectedValue,
                                    Nominal,
                                    ToolResolution,
                                    ToolResolutionCount,
                                    ToolRangeMin,
                                    ToolRangeMax,
                                    ToolToleranceMin,
                                    ToolToleranceMax,
                                    ToolUncertainty,
                                    ToolToleranceType,
                                    ToolRangeSelected,
                                    IsToolRangesAvailable,
                                    ToolRangeId,
                                    UseErrorCorrection,
                                    DisplayOrder,
                                    ConversionMultiplier,
                                    DataVersion,
                                    TransformationType,
                                    BaseValue,
                                    TestValue,
                                    IsForeign,
                                    IsLocallyAdded,
                                    IsMultiTolerance,
                                    ToolPrecision,
                                    ExpectedValueRaw,
                                    UpdatedOnUtc,
                                    DecimalPlaces,
                                    NominalRaw,
                                    NominalString,
                                    OriginalExpectedValue,
                                    RangeMaxString,
                                    RangeMinString,
                                    ToleranceMaximumRaw,
                                    ToleranceMinimumRaw,
                                    ExpectedValueDecimalPlaces,
                                    MeasurementPointType,
                                    ToleranceDecimalPlaces,
                                    CreatedOnUtc,
                                    NominalErrors,
                                    ToleranceErrors,
                                    ToolDrift,
                                    ToolStability,
                                    ToolUniformity,
                                    HysteresisPoint,
                                    IsSecondaryToolRangesAvailable,
                                    LinkedMeasurementPointId,
                                    MeasurementAdditionalToolId,
                                    MeasurementToolId,
                                    RangeMaxFormula,
                                    RangeMinFormula,
                                    ToleranceFormulaError,
                                    ToleranceMaximumFormula,
                                    ToleranceMinimumFormula,
                                    ToolApplicationMode,
                                    ToolPrecisionFormula,
                                    ToolSecondaryRangeSelected,
                                    ToolToleranceMode,
                                    ToolToleranceUnit,
                                    SpecificationMode,
                                    ToleranceMode,
                                    ToleranceUnit
                               FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_HideFromCertificate ON MeasurementPoint (
    ""HideFromCertificate""
);

            CREATE INDEX IX_MeasurementNotTakenResult ON MeasurementPoint(
                ""MeasurementNotTakenReason""
            );

            CREATE INDEX IX_MeasurementPoint_MeasurementSetId ON MeasurementPoint(
                ""MeasurementSetId""
            );

            CREATE INDEX IX_MeasurementPoint_ParameterId ON MeasurementPoint(
                ""ParameterId""
            );

            CREATE INDEX IX_MeasurementPoint_ToolRangeId ON MeasurementPoint(
                ""ToolRangeId""
            );

            PRAGMA foreign_keys = 1;
            ", true);
        }

        /// <summary>
        /// Rolling back past this migration runs no SQL, so the table keeps the rebuilt definition,
        /// including AssetRangeId and its foreign key.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
