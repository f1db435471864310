using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200924122436_SiteCertification_Added")]
    public partial class SiteCertification_Added : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite does not support adding a foreign key constraint to an existing table.
            // To work around this limitation, manually perform a table migration:
            // https://www.sqlite.org/lang_altertable.html#otheralter
            migrationBuilder.Sql(
@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
FROM MeasurementPoint;

DROP TABLE MeasurementPoint;

CREATE TABLE MeasurementPoint (
  UniqueId                   BLOB            NOT NULL,
  Id                         INTEGER         NOT NULL
                                             CONSTRAINT PK_MeasurementPoint PRIMARY KEY AUTOINCREMENT,
  IsDirty                    INTEGER         NOT NULL,
  MeasurementNotTakenResult  INTEGER,
  HideFromCertificate        INTEGER         NOT NULL,
  MeasurementNotTakenReason  TEXT,
  MuParameters               TEXT,
  MeasurementSetId           INTEGER         NOT NULL,
  UncertaintyBudgetId        INTEGER,
  RangeMin                   DECIMAL (18, 6),
  RangeMax                   DECIMAL (18, 6),
  ToleranceType              INTEGER         NOT NULL,
  PrecisionType              INTEGER         NOT NULL,
  Readings                   INTEGER         NOT NULL,
  ChannelsType               INTEGER         NOT NULL,
  ChannelCount               INTEGER         NOT NULL,
  SpecificationName          TEXT,
  ParameterName              TEXT,
  UnitOfMeasure              TEXT,
  DisplayFormat              TEXT,
  ParameterId                INTEGER         NOT NULL,
  Precision                  DECIMAL (18, 6),
  ToleranceMinimum           DECIMAL (18, 6),
  ToleranceMaximum           DECIMAL (18, 6),
  Resolution                 DECIMAL (18, 6),
  ResolutionCount            DECIMAL         NOT NULL,
  ExpectedValue              DECIMAL (18, 6),
  Nominal                    DECIMAL (18, 6),
  ToolResolution             TEXT,
  ToolResolutionCount        DECIMAL         NOT NULL,
  ToolRangeMin               DECIMAL (18, 6),
  ToolRangeMax               DECIMAL (18, 6),
  ToolToleranceMin           DECIMAL (18, 6),
  ToolToleranceMax           DECIMAL (18, 6),
  ToolUncertainty            TEXT,
  ToolToleranceType          INTEGER         NOT NULL,
  ToolRangeSelected          INTEGER         NOT NULL,
  IsToolRangesAvailable      INTEGER         NOT NULL,
  ToolRangeId                INTEGER,
  UseErrorCorrection         INTEGER         NOT NULL,
  DisplayOrder               INTEGER         NOT NULL,
  ConversionMultiplier       TEXT,
  DataVersion                BLOB,
  TransformationType         INTEGER         NOT NULL,
  BaseValue                  TEXT,
  TestValue                  TEXT,
  IsForeign                  INTEGER         NOT NULL,
  IsLocallyAdded             INTEGER         NOT NULL,
  IsMultiTolerance           INTEGER         NOT NULL
                                             DEFAULT 0,
  ToolPrecision              TEXT,
  ExpectedValueRaw           TEXT,
  UpdatedOnUtc               TEXT            NOT NULL
                                             DEFAULT '0001-01-01 00:00:00',
  DecimalPlaces              INTEGER,
  NominalRaw                 DECIMAL (21, 9),
  NominalString              TEXT,
  OriginalExpectedValue      DECIMAL (21, 9),
  RangeMaxString             TEXT,
  RangeMinString             TEXT,
  ToleranceMaximumRaw        DECIMAL (21, 9),
  ToleranceMinimumRaw        DECIMAL (21, 9),
  ExpectedValueDecimalPlaces INTEGER,
  MeasurementPointType       INTEGER         NOT NULL
                                             DEFAULT 0,
  ToleranceDecimalPlaces     INTEGER,
  CreatedOnUtc               TEXT            NOT NULL
                                             DEFAULT '0001-01-01 00:00:00',
  NominalErrors              TEXT,
  ToleranceErrors            TEXT,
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
                               ToleranceErrors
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
                                    ToleranceErrors
                             FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_HideFromCertificate ON MeasurementPoint (
  ""HideFromCertificate""
);

CREATE INDEX IX_MeasurementNotTakenResult ON MeasurementPoint (
  ""MeasurementNotTakenReason""
);

CREATE INDEX IX_MeasurementPoint_MeasurementSetId ON MeasurementPoint (
  ""MeasurementSetId""
);

CREATE INDEX IX_MeasurementPoint_ParameterId ON MeasurementPoint (
  ""ParameterId""
);

CREATE INDEX IX_MeasurementPoint_ToolRangeId ON MeasurementPoint (
  ""ToolRangeId""
);

PRAGMA foreign_keys = 1;", suppressTransaction: true);
            migrationBuilder.CreateTable(
                name: "SiteCertification",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueId = table.Column<Guid>(nullable: false),
                    IsDirty = table.Column<bool>(nullable: false),
                    CertificationId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SiteCertification", x => x.Id);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "SiteCertification");
        }
    }
}
