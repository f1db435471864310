/*
 * Schema migration for a SQLite database that rebuilds the MeasurementPoint and Measurement tables
 * in place and then adds a ToolPreference table linked to ClientVendor. Each rebuild follows the
 * same copy-and-swap pattern. It turns off foreign key enforcement, copies every row into a
 * scratch table, drops the table and recreates it with its full column list and constraints. It
 * then copies the rows back with their original Id values, drops the scratch table, recreates the
 * indexes and turns enforcement back on. Both rebuilds use one scratch table name, so the first
 * block must drop it before the second can create it. Only the ToolPreference step uses
 * MigrationBuilder's table API; the two rebuilds are raw SQL that only SQLite accepts.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Sydabex.Data.Migrations
{
    public partial class ToolPreference : Migration
    {
        /// <summary>
        /// Applies three steps in order: rebuild MeasurementPoint, rebuild Measurement, then create
        /// ToolPreference. Each SQL block is passed with suppressTransaction set to true, so it
        /// runs outside the migration's transaction. Each block must leave no temp table behind and
        /// must end with foreign keys switched back on.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM MeasurementPoint;

DROP TABLE MeasurementPoint;

CREATE TABLE MeasurementPoint (
    UniqueId                  BLOB            NOT NULL,
    Id                        INTEGER         NOT NULL
                                              CONSTRAINT PK_MeasurementPoint PRIMARY KEY AUTOINCREMENT,
    IsDirty                   INTEGER         NOT NULL,
    MeasurementNotTakenResult INTEGER,
    HideFromCertificate       INTEGER         NOT NULL,
    MeasurementNotTakenReason TEXT,
    MuParameters              TEXT,
    MeasurementSetId          INTEGER         NOT NULL,
    UncertaintyBudgetId       INTEGER,
    RangeMin                  DECIMAL (18, 6),
    RangeMax                  DECIMAL (18, 6),
    ToleranceType             INTEGER         NOT NULL,
    PrecisionType             INTEGER         NOT NULL,
    Readings                  INTEGER         NOT NULL,
    ChannelsType              INTEGER         NOT NULL,
    ChannelCount              INTEGER         NOT NULL,
    SpecificationName         TEXT,
    ParameterName             TEXT,
    UnitOfMeasure             TEXT,
    DisplayFormat             TEXT,
    ParameterId               INTEGER         NOT NULL,
    Precision                 DECIMAL (18, 6),
    ToleranceMinimum          DECIMAL (18, 6),
    ToleranceMaximum          DECIMAL (18, 6),
    Resolution                DECIMAL (18, 6),
    ResolutionCount           INTEGER         NOT NULL,
    ExpectedValue             DECIMAL (18, 6),
    Nominal                   DECIMAL (18, 6),
    ToolResolution            TEXT,
    ToolResolutionCount       INTEGER         NOT NULL,
    ToolRangeMin              DECIMAL (18, 6),
    ToolRangeMax              DECIMAL (18, 6),
    ToolToleranceMin          DECIMAL (18, 6),
    ToolToleranceMax          DECIMAL (18, 6),
    ToolUncertainty           TEXT,
    ToolToleranceType         INTEGER         NOT NULL,
    ToolRangeSelected         INTEGER         NOT NULL,
    IsToolRangesAvailable     INTEGER         NOT NULL,
    ToolRangeId               INTEGER,
    UseErrorCorrection        INTEGER         NOT NULL,
    DisplayOrder              INTEGER         NOT NULL,
    ConversionMultiplier      TEXT,
    DataVersion               BLOB,
    TransformationType        INTEGER         NOT NULL,
    BaseValue                 TEXT,
    TestValue                 TEXT,
    IsForeign                 INTEGER         NOT NULL,
    IsLocallyAdded            INTEGER         NOT NULL,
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
                                 IsLocallyAdded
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
                                    IsLocallyAdded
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

PRAGMA foreign_keys = 1;
", true);

            // Same copy-and-swap as the MeasurementPoint block. It has to run after that block
            // because both use the name sqlitestudio_temp_table, and CREATE TABLE fails if that
            // table still exists. The INSERT lists neither LockUncertaintyBudget nor
            // UncertaintyBudgetId, so every copied row gets 0 from the DEFAULT and NULL for its
            // budget link. Values is an SQL keyword, so it is bracketed in the column lists and
            // double-quoted in the SELECT. There is no surrounding transaction, so if a statement
            // fails, the statements before it stay applied. For example, the original table may
            // already be dropped while its rows sit only in the scratch table.
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM Measurement;

DROP TABLE Measurement;

CREATE TABLE Measurement (
    UniqueId                    BLOB    NOT NULL,
    Id                          INTEGER NOT NULL
                                        CONSTRAINT PK_Measurement PRIMARY KEY AUTOINCREMENT,
    IsDirty                     INTEGER NOT NULL,
    [Values]                    TEXT,
    Mean                        REAL,
    SD                          REAL,
    CV                          REAL,
    CMC                         REAL,
    MU                          REAL,
    TUR                         REAL,
    TAR                         REAL,
    MaxValue                    REAL,
    MinValue                    REAL,
    Error                       REAL,
    LabMU                       REAL,
    CalculatedUncertanty        REAL,
    Result                      INTEGER NOT NULL,
    Channel                     INTEGER,
    UpdatedById                 INTEGER,
    UpdatedBy                   TEXT,
    DisplayUncertainty          TEXT,
    UpdatedOn                   TEXT,
    MeasurementBatchId          INTEGER NOT NULL,
    MeasurementPointId          INTEGER NOT NULL,
    ServiceOrderItemId          INTEGER NOT NULL,
    MeasurementToolId           INTEGER,
    MeasurementAdditionalToolId INTEGER,
    Range                       REAL,
    Delta                       REAL,
    MeasurementConditionId      INTEGER,
    DataVersion                 BLOB,
    CreatedOnUtc                TEXT    NOT NULL,
    UpdatedOnUtc                TEXT    NOT NULL,
    IsLocallyAdded              INTEGER NOT NULL,
    LockUncertaintyBudget       BOOLEAN NOT NULL
                                        DEFAULT (0),
    UncertaintyBudgetId         INTEGER REFERENCES UncertaintyBudget (Id) ON DELETE SET NULL,
    CONSTRAINT FK_Measurement_MeasurementTool_MeasurementAdditionalToolId FOREIGN KEY (
        MeasurementAdditionalToolId
    )
    REFERENCES MeasurementTool (Id) ON DELETE SET NULL,
    CONSTRAINT FK_Measurement_MeasurementBatch_MeasurementBatchId FOREIGN KEY (
        MeasurementBatchId
    )
    REFERENCES MeasurementBatch (Id) ON DELETE CASCADE,
    CONSTRAINT FK_Measurement_MeasurementCondition_MeasurementConditionId FOREIGN KEY (
        MeasurementConditionId
    )
    REFERENCES MeasurementCondition (Id) ON DELETE SET NULL,
    CONSTRAINT FK_Measurement_MeasurementPoint_MeasurementPointId FOREIGN KEY (
        MeasurementPointId
    )
    REFERENCES MeasurementPoint (Id) ON DELETE CASCADE,
    CONSTRAINT FK_Measurement_MeasurementTool_MeasurementToolId FOREIGN KEY (
        MeasurementToolId
    )
    REFERENCES MeasurementTool (Id) ON DELETE SET NULL,
    CONSTRAINT FK_Measurement_ServiceOrderItem_ServiceOrderItemId FOREIGN KEY (
        ServiceOrderItemId
    )
    REFERENCES ServiceOrderItem (Id) ON DELETE CASCADE,
    CONSTRAINT FK_Measurement_Employee_UpdatedById FOREIGN KEY (
        UpdatedById
    )
    REFERENCES Employee (Id) ON DELETE SET NULL,
    CONSTRAINT FK_Measurement_UncertaintyBudget_UncertaintyBudgetId FOREIGN KEY (
        UncertaintyBudgetId
    )
    REFERENCES UncertaintyBudget (Id) ON DELETE SET NULL
);

INSERT INTO Measurement (
                            UniqueId,
                            Id,
                            IsDirty,
                            [Values],
                            Mean,
                            SD,
                            CV,
                            CMC,
                            MU,
                            TUR,
                            TAR,
                            MaxValue,
                            MinValue,
                            Error,
                            LabMU,
                            CalculatedUncertanty,
                            Result,
                            Channel,
                            UpdatedById,
                            UpdatedBy,
                            DisplayUncertainty,
                            UpdatedOn,
                            MeasurementBatchId,
                            MeasurementPointId,
                            ServiceOrderItemId,
                            MeasurementToolId,
                            MeasurementAdditionalToolId,
                            Range,
                            Delta,
                            MeasurementConditionId,
                            DataVersion,
                            CreatedOnUtc,
                            UpdatedOnUtc,
                            IsLocallyAdded
                        )
                        SELECT UniqueId,
                               Id,
                               IsDirty,
                               ""Values"",
                               Mean,
                               SD,
                               CV,
                               CMC,
                               MU,
                               TUR,
                               TAR,
                               MaxValue,
                               MinValue,
                               Error,
                               LabMU,
                               CalculatedUncertanty,
                               Result,
                               Channel,
                               UpdatedById,
                               UpdatedBy,
                               DisplayUncertainty,
                               UpdatedOn,
                               MeasurementBatchId,
                               MeasurementPointId,
                               ServiceOrderItemId,
                               MeasurementToolId,
                               MeasurementAdditionalToolId,
                               Range,
                               Delta,
                               MeasurementConditionId,
                               DataVersion,
                               CreatedOnUtc,
                               UpdatedOnUtc,
                               IsLocallyAdded
                          FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_Measurement_Channel ON Measurement (
    ""Channel""
);

CREATE INDEX IX_Measurement_MeasurementAdditionalToolId ON Measurement (
    ""MeasurementAdditionalToolId""
);

CREATE INDEX IX_Measurement_MeasurementBatchId ON Measurement (
    ""MeasurementBatchId""
);

CREATE INDEX IX_Measurement_MeasurementConditionId ON Measurement (
    ""MeasurementConditionId""
);

CREATE INDEX IX_Measurement_MeasurementPointId ON Measurement (
    ""MeasurementPointId""
);

CREATE INDEX IX_Measurement_MeasurementToolId ON Measurement (
    ""MeasurementToolId""
);

CREATE INDEX IX_Measurement_ServiceOrderItemId ON Measurement (
    ""ServiceOrderItemId""
);

CREATE INDEX IX_Measurement_UpdatedById ON Measurement (
    ""UpdatedById""
);

CREATE INDEX IX_Measurement_UncertaintyBudgetId ON Measurement (
    ""UncertaintyBudgetId""
);

PRAGMA foreign_keys = 1;
", true);

            // A new table, so no existing data has to be carried over. ToolId, ServiceGroupId,
            // ServiceLevelId and ParameterId have no foreign keys, so the database does not check
            // them against any table. RangeMin and RangeMax
            // are both nullable, and nothing here requires RangeMin to be at most RangeMax. The
            // Sqlite:Autoincrement annotation means ids of deleted rows are not handed out again.
            migrationBuilder.CreateTable(
                name: "ToolPreference",
                columns: table => new
                {
                    UniqueId = table.Column<Guid>(nullable: false),
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    IsDirty = table.Column<bool>(nullable: false),
                    ToolId = table.Column<int>(nullable: false),
                    AutoSelect = table.Column<int>(nullable: false),
                    EmployeeToolOnly = table.Column<bool>(nullable: false),
                    InPreviousOrder = table.Column<bool>(nullable: false),
                    IsCalibrationCurrent = table.Column<bool>(nullable: false),
                    ServiceGroupId = table.Column<int>(nullable: true),
                    ServiceLevelId = table.Column<int>(nullable: true),
                    RangeMin = table.Column<decimal>(nullable: true),
                    RangeMax = table.Column<decimal>(nullable: true),
                    ParameterId = table.Column<int>(nullable: true),
                    ClientVendorId = table.Column<int>(nullable: true),
                    AssetTag = table.Column<string>(nullable: true),
                    AssetSerialNumber = table.Column<string>(nullable: true),
                    AssetAttributeName = table.Column<string>(nullable: true),
                    AssetAttributeValue = table.Column<string>(nullable: true),
                    AssetVendorTag = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Id alone is the primary key. With the Sqlite:Autoincrement annotation, the
                    // database assigns it when a row is inserted without one. No unique constraint
                    // is put on UniqueId here, so the database itself does not stop two rows from
                    // sharing the same Guid.
                    table.PrimaryKey("PK_ToolPreference", x => x.Id);
                    // This is the only foreign key on the table. Deleting a ClientVendor row
                    // deletes every ToolPreference row that points to it. ClientVendorId is
                    // nullable, so rows with NULL there belong to no vendor and are never removed
                    // by this rule. A non-null value must match an existing ClientVendor Id once
                    // foreign key enforcement is on for the connection.
                    table.ForeignKey(
                        name: "FK_ToolPreference_ClientVendor_ClientVendorId",
                        column: x => x.ClientVendorId,
                        principalTable: "ClientVendor",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // A non-unique index, so one vendor can have any number of preference rows. It lets
            // SQLite find a vendor's rows without scanning the whole table, both for lookups by
            // ClientVendorId and when the cascade above deletes a vendor's preferences.
            migrationBuilder.CreateIndex(
                name: "IX_ToolPreference_ClientVendorId",
                table: "ToolPreference",
                column: "ClientVendorId");
        }
    }
}
